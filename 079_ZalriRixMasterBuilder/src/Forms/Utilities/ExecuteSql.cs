/*
 * Gives the user a small dialog for typing an UPDATE or DELETE statement. The click handler splits
 * that text by hand into a select query plus field and value lists, then passes them to the
 * database helper functions. Text that begins with a fixed marker turns the same button into a
 * bulk job removal instead. That removal walks every job record and deletes each one not named in
 * the typed list through the posting layer. It then calls the two helpers that clear payable
 * invoices and purchase orders with no job, and each helper runs inside its own transaction. Text
 * changes enable or disable the execute button, Escape closes the form, and a lazily created
 * default instance lets callers reach the form without constructing it.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CBFunctions = ZalriRix.DB.CBFunctions;
using DataFunctions = ZalriRix.DB.DataFunctions;

using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Extensions;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessLogic;

using R = ZalriRix.MasterBuilder.Properties.Resources;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	/// <summary>
	/// A modal-style utility form whose buttons are addressed through the Btn_Sql array by index
	/// rather than by field.
	/// </summary>
	internal class ExecuteSql : VbxForm
	{
		#region Default Instance
		/// <summary>
		/// Backing store for DefInstance; set either by the getter or by the constructor, whichever
		/// runs first.
		/// </summary>
		private static ExecuteSql m_vb6FormDefInstance;
		/// <summary>
		/// True only while the DefInstance getter is constructing, so the constructor knows to
		/// register itself as the default.
		/// </summary>
		private static bool m_InitializingDefInstance;
		public static ExecuteSql DefInstance
		{
			get
			{
				// A disposed default is replaced, so closing the form and asking for DefInstance
				// again yields a fresh form rather than a dead one.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new ExecuteSql();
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
		#endregion

		#region Upgrade Support

		public ExecuteSql()
		{
			// The constructor registers itself as the default only when none exists: always when
			// called from the getter, otherwise only if this form type declares the program's
			// entry point.
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					// EntryPoint is null when the executing assembly has none, and the resulting
					// exception is swallowed so construction continues without registering a
					// default.
					try
					{
					    //For the start-up form, the first instance created is the default instance.
					    if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
					    {
					        m_vb6FormDefInstance = this;
					    }
					}
					catch
					{
					}
				}
			}
			//This call is required by the Win Form Designer.
			InitializeComponent();
			// Must follow InitializeComponent, because the button fields it copies into the array
			// are null until then.
			InitializeBtn_Sql();
		}

		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (!(components == null))
					components.Dispose();
			}
		    base.Dispose(Disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		private System.Windows.Forms.Button _Btn_Sql_2;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text1;
		private System.Windows.Forms.Button _Btn_Sql_1;
		/// <summary>
		/// Sized 3 but only slots 1 and 2 are filled; slot 0 stays null, and the click handler
		/// relies on these positions.
		/// </summary>
		public System.Windows.Forms.Button[] Btn_Sql = new System.Windows.Forms.Button[3];
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Sql_2 = new System.Windows.Forms.Button();
			this.Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Btn_Sql_1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this._Btn_Sql_2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._Btn_Sql_2.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Sql_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Sql_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Sql_2.Location = new System.Drawing.Point(311, 109);
			this._Btn_Sql_2.Name = "_Btn_Sql_2";
			this._Btn_Sql_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Sql_2.Size = new System.Drawing.Size(80, 25);
			this._Btn_Sql_2.TabIndex = 2;
			this._Btn_Sql_2.TabStop = false;
			this._Btn_Sql_2.Text = "Close";
			this._Btn_Sql_2.UseVisualStyleBackColor = true;
			this._Btn_Sql_2.Click += new System.EventHandler(this.Btn_Sql_Click);
			this.Text1.AcceptsReturn = true;
			this.Text1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.Text1.BackColor = System.Drawing.SystemColors.Window;
			this.Text1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text1.DataChanged = false;
			this.Text1.DataField = "";
			this.Text1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text1.HideCaret = false;
			this.Text1.KillF7Default = false;
			this.Text1.Location = new System.Drawing.Point(22, 20);
			this.Text1.MaxLength = 0;
			this.Text1.Multiline = true;
			this.Text1.Name = "Text1";
			this.Text1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text1.SelectTextOnEnter = false;
			this.Text1.Size = new System.Drawing.Size(369, 74);
			this.Text1.SuppressMessages = false;
			this.Text1.SuppressSelectOnFocus = false;
			this.Text1.TabIndex = 0;
			this.Text1.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this.Text1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Btn_Sql_1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._Btn_Sql_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Sql_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Sql_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Sql_1.Location = new System.Drawing.Point(207, 109);
			this._Btn_Sql_1.Name = "_Btn_Sql_1";
			this._Btn_Sql_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Sql_1.Size = new System.Drawing.Size(100, 25);
			this._Btn_Sql_1.TabIndex = 1;
			this._Btn_Sql_1.TabStop = false;
			this._Btn_Sql_1.Text = "Execute SQL";
			this._Btn_Sql_1.UseVisualStyleBackColor = true;
			this._Btn_Sql_1.Click += new System.EventHandler(this.Btn_Sql_Click);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(412, 146);
			this.Controls.Add(this._Btn_Sql_2);
			this.Controls.Add(this.Text1);
			this.Controls.Add(this._Btn_Sql_1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.KeyPreview = false;
			this.Location = new System.Drawing.Point(183, 134);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
			this.Name = "ExecuteSql";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "QuickList";
            this.Text = "Execute SQL";
			this.Load += new System.EventHandler(this.ExecuteSql_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		/// <summary>
		/// Maps the designer buttons into the array so Btn_Sql_Click can tell them apart with
		/// Array.IndexOf: 1 is Execute SQL, 2 is Close.
		/// </summary>
		private void InitializeBtn_Sql()
		{
			this.Btn_Sql[2] = this._Btn_Sql_2;
			this.Btn_Sql[1] = this._Btn_Sql_1;
		}
		#endregion 
        #region Code Port
        private void Btn_Sql_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string otherTable = string.Empty;
            string strKeyVal2_Token = string.Empty;
            string strKeyVal2 = string.Empty;
            string strValue = string.Empty;
            string token2 = string.Empty;
            string strKeyVal1 = string.Empty;
            string strSqlStr2 = string.Empty;
            string token = string.Empty;
            string strSqlStr1 = string.Empty;
            string record = string.Empty;
            string strWhereStr = string.Empty;
            string strSqlStr = string.Empty;
            int iWhereLoc = 0;
            string strDelTable = string.Empty;
            string strDelSql = string.Empty;
            int iFromLoc = 0;
            int iSetLoc = 0;
            int lUpd = 0;
            int iDelLoc = 0;
            string sSql = string.Empty;

            // A sender not found in the array gives -1, which matches neither branch, so the click
            // does nothing.
            int index = Array.IndexOf(Btn_Sql, eventSender);
            if (index == 1)
            {
                // The marker is exactly 17 characters, which is why Substring(17) below removes it
                // and keeps only the job list.
                if (Text1.Text.StartsWith(":::REMOVE JOBS:::"))
                {
                    string computerName = string.Empty;
                    try
                    {
                        // If reading the domain name throws, computerName stays empty and the
                        // check below fails, so no jobs are removed.
                        computerName = Environment.UserDomainName;
                    }
                    catch { }
                    // The removal runs only for two fixed domain names; any other domain gets the
                    // refusal message and nothing changes.
                    if (computerName == "EXAMPLECORP" || computerName == "EXAMPLEDEV")
                    {
                        string jobKeepList = Text1.Text.Substring(17);
                        // Normalises the list to comma-delimited with commas at both ends so each
                        // job can be matched as ",number,". For example, "101\r\n 205" becomes
                        // "101,205" and then ",101,205,", and ",101," is found while ",10," is
                        // not.
                        jobKeepList = jobKeepList.Replace("\r\n", ",");
                        jobKeepList = jobKeepList.Replace(" ", "");
                        jobKeepList = jobKeepList.Replace("\r", "");
                        jobKeepList = jobKeepList.Replace("\n", "");
                        if (!jobKeepList.StartsWith(","))
                            jobKeepList = "," + jobKeepList;
                        if (!jobKeepList.EndsWith(","))
                            jobKeepList += ",";

                        // Button2 makes No the default answer, and choosing No leaves the database
                        // untouched.
                        if (MBMessageBox.mbMsgBox("Warning: ALL jobs in this database that are NOT " +
                            "explicitly listed will be removed, along with all " +
                            "related information.\n\nAre you sure you want to continue?",
                            (int)MessageBoxButtons.YesNo | (int)MessageBoxDefaultButton.Button2) == (int)DialogResult.No)
                            return;

                        // Counts every job read, kept or removed, so the progress position tracks
                        // records scanned against the total.
                        int recsDropped = 0;
                        DropManager dropMan = new DropManager();
                        using (ProgressIndicator progress = new ProgressIndicator())
                        {
                            progress.ProgressTitle = "Removing Jobs: Step 1 of 3";
                            progress.StaticDescription = "Removing job and job related data for";
                            
                            strKeyVal1 = "recnum";
                            strSqlStr1 = "Select " + strKeyVal1 + " from actrec";
                            string[] recArray = new string[2];
                            string sql = string.Empty;
                            string searchKey = string.Empty;
                            int lRow = 0;
                            // Dbs_Qry_Fil returns the row count used as the progress total and
                            // fills searchKey through its ref argument; the cursor calls that
                            // follow need that key.
                            int totalRecords = CBFunctions.Dbs_Qry_Fil("T", 0, GlobalConstants.DtaPth,
                                ref sql, ref strSqlStr1, ref strKeyVal1, ref searchKey);
                            progress.TotalRecordCount = totalRecords;
                            progress.RefreshProgress(0, string.Empty);
                            progress.Show(this);
                            // recArray[1] holds the selected recnum, treated as the job number; a
                            // pointer of 0 means no more rows.
                            int lPtr = DataFunctions.Dbs_Fst_Fil(searchKey, out lRow, recArray);
                            while (lPtr != 0)
                            {
                                recsDropped++;
                                // Only jobs absent from the keep list are deleted, each through
                                // Del_Job with the shared DropManager.
                                if (!jobKeepList.Contains("," + recArray[1] + ","))
                                {
                                    decimal jobNum = MBString.Str_Num_Val(recArray[1]);
                                    MasterBuilder.Posting.LedgerProcessor.Del_Job(jobNum, dropMan);
                                    progress.RefreshProgress(recsDropped, "Job# " + recArray[1] + "...");
                                    Application.DoEvents();
                                }
                                lPtr = DataFunctions.Dbs_Nxt_Fil(searchKey, lRow, ref recArray);
                            }

                            // After the job loop, payable invoices and then purchase orders with
                            // jobnum 0 are cleared, each helper showing its own progress window.
                            RemoveNonJobPayableInvoices(dropMan);
                            RemoveNonJobPurchaseOrders(dropMan);
                            dropMan = null;
                        }

                        MBMessageBox.mbMsgBox("All jobs except those listed in the " +
                                                      "textbox have been removed.");
                        return;
                    }

                    MBMessageBox.mbMsgBox("This function is only available to Sage employees.");
                    return;
                }

				try
				{
				    Cursor.Current = Cursors.WaitCursor;
					sSql = Text1.Text.Trim();
					// Adding 1 to IndexOf makes a 1-based position with 0 for not found, so a
					// value of 1 means the trimmed text starts with the keyword, in any case.
					lUpd = sSql.ToLower().IndexOf("update") + 1;
					iDelLoc = sSql.ToLower().IndexOf("delete") + 1;
					if (lUpd == 1)
					{ // update statement
						// Substring(6) drops the six-letter keyword, and Str_Nxt_Str takes the
						// next space-delimited word as the table name from the remainder passed by
						// reference.
						strSqlStr1 = sSql.Substring(6).TrimStart();
						token = MBString.Str_Nxt_Str(1, ref strSqlStr1, " ");
						// Text from "where" onward, keyword included, becomes the filter of a
						// select that picks the rows to change, and the part before it keeps the
						// SET list. For example, "update jobs set a=1 where id=5" gives "Select *
						// from jobs where id=5".
						iWhereLoc = strSqlStr1.ToLower().IndexOf("where") + 1;
						if (iWhereLoc > 0)
						{
							strWhereStr = strSqlStr1.Substring(iWhereLoc - 1);
							strSqlStr1 = strSqlStr1.Substring(0, iWhereLoc - 1);
							strSqlStr = "Select * from " + token + " " + strWhereStr;
						}
						else
						{
						    strSqlStr = "Select * from " + token;
						}
						// Without a SET keyword, this branch is skipped and control falls through
						// to the failure message.
						iSetLoc = strSqlStr1.ToLower().IndexOf("set") + 1;
						if (iSetLoc != 0)
						{
							// Drops the first three characters, which are expected to be the SET
							// keyword, leaving only the assignments.
							strSqlStr1 = strSqlStr1.Substring(3).TrimStart();
							while (strSqlStr1.Length > 0)
							{
								// Each comma-separated assignment is split at "=". The field name
								// joins strSqlStr2 and the value joins strKeyVal2, with separators
								// that start empty so neither list gets a leading comma. For
								// example, "a=1, b=\"x\"" gives "a,b" and "1,x".
								record = MBString.Str_Nxt_Str(1, ref strSqlStr1, ",");
								otherTable = MBString.Str_Nxt_Str(1, ref record, "=").Trim();
								strSqlStr2 = strSqlStr2 + token2 + otherTable;
								token2 = ",";
								strValue = record.Trim();
								// A value wrapped in double quotes has them stripped; Math.Min
								// keeps the prefix and suffix checks from failing on an empty
								// value.
								if (strValue.Substring(0, Math.Min(strValue.Length, 1)) == "\"" && 
                                    strValue.Substring(strValue.Length - Math.Min(strValue.Length, 1)) == "\"")
									strValue = strValue.Substring(1, strValue.Length - 2);
								strKeyVal2 = strKeyVal2 + strKeyVal2_Token + strValue;
								strKeyVal2_Token = ",";
							}
                            // The select, field list and value list are passed together, so the
                            // names and values must line up position by position.
                            DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, strSqlStr, strSqlStr2, strKeyVal2);
						    Cursor.Current = Cursors.Default;
							MBMessageBox.mbMsgBox("Sql execute complete! Reminder: Compact and re-index table to eliminate deleted records and repair indexes.");
							return;
						}
					}
					else if (iDelLoc == 1)
					{ // delete statement
						// Drops "delete" the same way; the FROM clause is then required, or
						// control falls through to the failure message.
						strSqlStr1 = sSql.Substring(6).TrimStart();
						iFromLoc = strSqlStr1.ToLower().IndexOf("from") + 1;
						if (iFromLoc != 0)
						{
							// iFromLoc is 1-based, so iFromLoc + 4 skips "from" and the character
							// after it. For example, "from jobs where x=1" with iFromLoc 1 leaves
							// "jobs where x=1".
							otherTable = strSqlStr1.Substring(iFromLoc + 4).TrimStart();
							// With no space, the remainder is the table name itself; otherwise its
							// first word is.
							if (otherTable.Trim().IndexOf(' ') + 1 == 0)
							{
							    strDelTable = otherTable.Trim();
							}
							else
							{
							    strDelTable = MBString.Str_Nxt_Str(1, ref otherTable, " ");
							}
							iWhereLoc = strSqlStr1.ToLower().IndexOf("where") + 1;
							if (iWhereLoc > 0)
							{
								strWhereStr = strSqlStr1.Substring(iWhereLoc - 1);
								strSqlStr1 = strSqlStr1.Substring(0, iWhereLoc - 1);
								strDelSql = "Select * from " + strDelTable + " " + strWhereStr;
							}
							else
							{
							    strDelSql = "Select * from " + strDelTable;
							}
	                        // The delete runs inside a transaction named for the table and is
	                        // committed only when Dbs_Qry_Del returns without throwing; an
	                        // exception goes to the catch, which rolls back.
	                        DBFunctions.Dbs_BeginTran(strDelTable);
							CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, strDelTable, strDelSql);
	                        DBFunctions.Dbs_CommitTran();
							Cursor.Current = Cursors.Default;
							MBMessageBox.mbMsgBox("SQL executed! Reminder: Compact and re-index table to eliminate deleted records and repair indexes.");
							return;
						}
					}
				}
				catch
				{
					DBFunctions.Dbs_RollBackTran();
				}
				// Reached after an exception, or when the text is neither an update with a SET
				// list nor a delete with a FROM clause.
				Cursor.Current = Cursors.Default;
				MBMessageBox.mbMsgBox("Unable to execute statement!");
            }
            else if (index == 2)
            {
                // close.
                Close();
            }
        }


        /// <summary>
        /// Removes A/P invoices with jobnum 0 in two passes: first the invoice headers while the
        /// reader is open, then the payment, line and schedule rows plus attachments for each
        /// recnum collected.
        /// </summary>
        void RemoveNonJobPayableInvoices(DropManager dropMan)
        {
            int attCount = 0;
            bool recsRemoved = false;
            int recsDeleted = 0;
            int lPtr = 0;
            int lRow = 0;

            using (ProgressIndicator progress = new ProgressIndicator())
            {
                string acpinvSearchKey = string.Empty;
                string keyValue = "recnum";
                string sql = "Select " + keyValue + " from acpinv where jobnum = 0";
                string[] recordArray = new string[2];
                string[] droppedRecNums = null;
                // Returns the matching row count and fills the search key used by the cursor calls
                // below.
                int totalRecords = DBQueryFunctions.Dbs_Qry_Fil("T", lPtr,
                                        GlobalConstants.DtaPth, "acpinv", sql, ref keyValue,
                                        ref acpinvSearchKey);

                // With no matching invoices, no transaction is begun and nothing is committed.
                if (totalRecords > 0)
                {
                    progress.ProgressTitle = "Removing Jobs: Step 2 of 3";
                    progress.StaticDescription = "Removing non-job payable invoices...";
                    progress.TotalRecordCount = totalRecords * 2; // Times 2 because actual deletion is slow
                    progress.RefreshProgress(0, string.Empty);
                    progress.Show(this);

                    // The transaction names every table touched by both passes. It is committed
                    // only after the second pass finishes, and rolled back when a header delete fails.
                    DBFunctions.Dbs_BeginTran("ACPINV,ACPPMT,APIVLN,ATCHMT,ATTDTL,SCDPAY");
                    // Filled from index 1, so the second pass runs from 1 to totalRecords and
                    // index 0 stays unused.
                    droppedRecNums = new string[totalRecords + 1];
                    lPtr = DBFunctions.Dbs_Fst_Fil(acpinvSearchKey, ref lRow, recordArray);

                    while (lPtr != 0)
                    {
                        recsDeleted++;
                        recsRemoved = true;
                        droppedRecNums[recsDeleted] = recordArray[1];

                        // Remove the rest of the A/P Invoice stuffs
                        if (~DBFunctions.Dbs_Del_Rcd(GlobalConstants.DtaPth, "acpinv", recordArray[1],
                            "recnum", -1, attCount) != 0)
                        {
                            // On a failed header delete, the function stops before the second
                            // pass, so no related rows are touched.
                            MBMessageBox.mbMsgBox("Job removal failed while deleting A/P invoice " +
                                                          "information for invoices with no job.");
                            // The open reader is released before leaving so the result set is not
                            // left held, and the headers deleted so far are put back.
                            FileIO.KillReader(lRow, acpinvSearchKey);
                            DBFunctions.Dbs_RollBackTran();
                            return;
                        }

                        progress.RefreshProgress(recsDeleted, string.Empty);
                        Application.DoEvents();
                        lPtr = DBFunctions.Dbs_Nxt_Fil(acpinvSearchKey, lRow, ref recordArray);
                    }
                }

                if (recsRemoved)
                {
                    // Progress continues from recsDeleted, so with 10 invoices the first pass
                    // reports 1 to 10 and this pass 11 to 20, matching the doubled total.
                    for (int i = 1; i <= droppedRecNums.GetUpperBound(0); i++)
                    {
                        sql = "Select recnum from acppmt where recnum = " +
                              MBString.Str_Num_Val(droppedRecNums[i]).ToString();
                        CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "acppmt", sql);
                        Application.DoEvents();                        
                        sql = "Select recnum from apivln where recnum = " +
                              MBString.Str_Num_Val(droppedRecNums[i]).ToString();
                        CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "apivln", sql);
                        Application.DoEvents();
                        sql = "Select recnum from scdpay where recnum = " +
                              MBString.Str_Num_Val(droppedRecNums[i]).ToString();
                        CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "scdpay", sql);
                        Application.DoEvents();
                        dropMan.DeleteAttachments("acpinv", MBString.Str_Num_Val(droppedRecNums[i]));
                        progress.RefreshProgress((recsDeleted + i), string.Empty);
                        Application.DoEvents();
                    }

                    // Committed only if at least one invoice was read, after which all open tables
                    // are closed.
                    DBFunctions.Dbs_CommitTran();
                    CBFunctions.Dbs_Cls_All();
                }
            }
        }

        /// <summary>
        /// Same two-pass shape as RemoveNonJobPayableInvoices, applied to purchase orders with
        /// jobnum 0 and their lines.
        /// </summary>
        void RemoveNonJobPurchaseOrders(DropManager dropMan)
        {
            int attCount = 0;
            bool recsRemoved = false;
            int recsDeleted = 0;
            int lPtr = 0;
            int lRow = 0;

            using (ProgressIndicator progress = new ProgressIndicator())
            {
                string pchordSearchKey = string.Empty;
                string keyValue = "recnum";
                string sql = "Select " + keyValue + " from pchord where jobnum = 0";
                string[] recordArray = new string[2];
                string[] droppedRecNums = null;
                int totalRecords = DBQueryFunctions.Dbs_Qry_Fil("T", lPtr,
                     GlobalConstants.DtaPth, "pchord", sql, ref keyValue, ref pchordSearchKey);

                if (totalRecords > 0)
                {
                    progress.ProgressTitle = "Removing Jobs: Step 3 of 3";
                    progress.StaticDescription = "Removing non-job purchase orders...";
                    progress.TotalRecordCount = totalRecords * 2; // Times 2 because actual deletion is slow
                    progress.RefreshProgress(0, string.Empty);
                    progress.Show(this);

                    // The transaction covers the order headers, their lines and the attachment
                    // tables touched through DropManager.
                    DBFunctions.Dbs_BeginTran("ATCHMT,ATTDTL,PCHORD,PCORLN");
                    droppedRecNums = new string[totalRecords + 1];
                    lPtr = DBFunctions.Dbs_Fst_Fil(pchordSearchKey, ref lRow, recordArray);

                    while (lPtr != 0)
                    {
                        recsDeleted++;
                        recsRemoved = true;
                        droppedRecNums[recsDeleted] = recordArray[1];

                        // Here a return of zero from Dbs_Del_Rcd is treated as failure; the reader
                        // is released and the transaction rolled back before returning.
                        if (DBFunctions.Dbs_Del_Rcd(GlobalConstants.DtaPth, "pchord", recordArray[1],
                            "recnum", -1, attCount) == 0)
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting purchase order information");
                            FileIO.KillReader(lRow, pchordSearchKey);
                            DBFunctions.Dbs_RollBackTran();
                            return;
                        }

                        progress.RefreshProgress(recsDeleted, string.Empty);
                        Application.DoEvents();
                        lPtr = DBFunctions.Dbs_Nxt_Fil(pchordSearchKey, lRow, ref recordArray);
                        Application.DoEvents();
                    }
                }

                if (recsRemoved)
                {
                    // Deletes the order lines and attachments for each stored recnum, carrying
                    // progress on from the first pass.
                    for (int i = 1; i <= droppedRecNums.GetUpperBound(0); i++)
                    {
                        sql = "Select recnum from pcorln where recnum = " +
                              MBString.Str_Num_Val(droppedRecNums[i]).ToString();
                        CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "pcorln", sql);
                        Application.DoEvents();
                        dropMan.DeleteAttachments("pchord", MBString.Str_Num_Val(droppedRecNums[i]));
                        progress.RefreshProgress((recsDeleted + i), string.Empty);
                        Application.DoEvents();
                    }

                    // Commit the removal
                    DBFunctions.Dbs_CommitTran();
                    // Runs only when at least one order was read, mirroring the invoice routine.
                    CBFunctions.Dbs_Cls_All();
                }
            }
        }

        /// <summary>
        /// Escape has character code 27, the same value as Keys.Escape, so pressing it closes the
        /// form.
        /// </summary>
        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            if (KeyAscii == (int)Keys.Escape)
            {
                // Zeroing the key marks it handled and replaces the character with '\0', so the
                // text box does not receive the Escape.
                KeyAscii = 0;
                Close();
            }
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            // Every other key is converted back unchanged and passes through.
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void ExecuteSql_Load(System.Object sender, System.EventArgs e)
        {
            FormManager.Frm_Frm_Lod_Lite(this);
            // The execute button starts disabled and is enabled only once TextChanged sees
            // non-blank text.
            Btn_Sql[1].Enabled = false;
            return;
        }

        private void Text1_TextChanged(Object sender, EventArgs e)
        {
            // Trimming keeps the button disabled for text that is only whitespace.
            Btn_Sql[1].Enabled = Text1.Text.Trim().Length > 0;
        }
        #endregion
	}
}
