/*
 * Menu handlers for a purchase order entry form, with the header in table pchord and line rows in
 * pcorln. Mnu_Save_Click does the core work. It checks rights, the controls, custom fields and
 * every grid row, then writes the header, lines, attachments, custom fields and an optional
 * over-budget alert in one transaction, and finally resets the form through Mnu_New_Click. Print
 * and Recall first offer to save. They then call IsRecordChanged again to see whether the save
 * went through, and stop if changes remain. The handlers share form state (Changes, EntDta, the
 * _udfMan and _dropMan managers, lastNewRecordNumber) and pass values to other forms through
 * GlobalConstants fields such as DlgTxt and DlgDrl.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using PelraRo.HostingFramework.Proxy;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessObjects.ProjectManagement;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.Messaging;
using ZalriRix.MiscUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ORM.Accounting;
using ZalriRix.ORM.JobCost.Mapping;
using ZalriRix.ReportManager;
using ZalriRix.SharedWCF.Telemetry;
using ZalriRix.StringUtilities;
using ZalriRix.TelemetryUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

#endregion

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_6_1 : VbxForm
	{
		#region Methods

		/// <summary>
		/// Fills the form from copied text, then rebuilds what depends on the pasted vendor, job
		/// and record, using one connection for all the lookups.
		/// </summary>
		public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // SQL: Connection
            using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                #region Code

                FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt, ref EntDta);

                // Text1[35] and Text1[31] are the source kind and source number that
                // Mnu_Source_Click drills into, so clearing them leaves the pasted copy with no
                // source link; Check1[2] is the flag Mnu_Save_Click tests with LckEdt before
                // editing an existing record.
                Text1[31].Text = "";
                Text1[35].Text = "";
                Check1[2].CheckState = CheckState.Unchecked;

                // Vendor defaults and tax settings are reloaded before Clc_Ttl so the totals are
                // computed after these lookups.
                Get_Vnd_Dft(conn);
                GetTaxDistrictCostTypeTaxability(conn);
                GetJobCostTypeTaxability(conn);

                Clc_Ttl();

                // Attachments are re-pointed to the job, record number and order number now shown;
                // Str_Num_Val turns each text box into a number.
                _dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());

                // Copied custom field values are carried over only where the current field set has
                // an entry with the same TableDotField; copied fields with no match are dropped.
                foreach (UDFObject udfColumn in _copyUDMan.UDFData)
                {
                    UDFObject udfObject = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);

                    if (udfObject != null)
                    {
                        udfObject.Value = udfColumn.Value;
                    }
                }

                // Re-points the custom field data at the record number now shown in Text1[0].
                _udfMan.UpdateParentRecord(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));

                //if user defined fields are on paste tab show boltedon screen
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                    ShowCustomFieldsScreen(true, false);

                #endregion
            }
		}

		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            #region Code

            Grid1.Refresh();
			// The position of the clicked item in the Mnu_Pop array picks the action. Items 3, 5,
			// 7 and 8, and any sender not in the array (IndexOf gives -1), fall through to the Add
			// Line default.
			switch (System.Array.IndexOf(Mnu_Pop, eventSender))
			{
				case 0 :
					//Wn1d - Search Window 
					GlobalConstants.WndSql = "";
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;
				case 1 :
					//Wn1p - Paste 
					System.Windows.Forms.SendKeys.Send("{F6}");
                    // EntDta holds the grid's current cell text so later edits can be compared
                    // against it.
                    EntDta = Grid1.CtlText;
					break;
				// Only the pick list needs the database, so this branch opens its own connection
				// and disposes it right after.
				case 2 :
                    // SQL: Connection
                    using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        //Wn1k - Pick List 
                        Pick_List(conn);
                    }
					break;
				// The change actions for indices 4, 6, 9 and 10 pass their own index to Grd_Btn,
				// then recompute the totals because the line values may have changed.
				case 4 :
					//Wn1n - Change Job Phase 
					GridManager.Grd_Btn(Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    EntDta = Grid1.CtlText;

                    Clc_Ttl();

					break;
				case 6 :
					//Wn1u - Change Expense Account 
					GridManager.Grd_Btn(Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    EntDta = Grid1.CtlText;

                    Clc_Ttl();

					break;
				case 9 :
					//Wn1z - Change Job, Phase & Acct 
					GridManager.Grd_Btn(Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    EntDta = Grid1.CtlText;

                    Clc_Ttl();

					break;
				case 10 :
					//Wn1c - Change Equipment Number 
					GridManager.Grd_Btn(Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    EntDta = Grid1.CtlText;

                    Clc_Ttl();

					break;
				// Adding a line also passes sortedEditableGridWithLineNum by ref, so Grd_Btn can
				// update the line numbering state.
				default:
					//Wn1g - Add Line 
					GridManager.Grd_Btn(Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
                    EntDta = Grid1.CtlText;

					break;
			}
			// After every action, focus goes back to the grid through Grd_Pop_Fcs.
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);

            #endregion
        }

		/// <summary>
		/// Prints the current purchase order, first offering to save unsaved changes.
		/// </summary>
		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The record number is read before any save, because a successful save clears the form
            // through Mnu_New_Click.
            string recText = Text1[0].Text;
            #region Code

            // Frm_Ext_Msg is given the change state; its answer is compared against 2 (Cancel) and
            // 6 (Yes), the same values DialogResult uses.
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2: // Cancel
					return;
				case 6: // Yes
					Mnu_Save_Click(Mnu_Save, eventArgs);
					// A save that failed validation leaves the record still changed, so printing
					// is abandoned.
					if (IsRecordChanged() != 0)
					{
						return;
					}
					// A new record had number 0 before saving. In that case the number the save
					// just assigned is used, e.g. 0 becomes lastNewRecordNumber 1234.
					if (MBString.Str_Num_Val(recText) == 0) { recText = lastNewRecordNumber.ToString(); }
					break;
				default:
				break;
			}
			// The report reads the record through this "table.field,value" pair, e.g.
			// "pchord.recnum,1234"; the three RptMn values select the report menu entry.
			GlobalConstants.PrtRecNum = "pchord.recnum," + recText;
			GlobalConstants.RptMn1 = 6;
			GlobalConstants.RptMn2 = 6;
			GlobalConstants.RptMn3 = 1;
			// Modal is the form's bool property, so the second argument is 1 or 0.
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));

            #endregion
        }

		/// <summary>
		/// Same save prompt as printing, then reloads the previously listed record.
		/// </summary>
		public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			#region Fields

			int intExit = 0;

			#endregion Fields

			#region Code

			// 2 stops the recall; 6 saves first and stops if changes remain; any other answer
			// discards the changes.
			intExit = FormManager.Frm_Ext_Msg(IsRecordChanged());
			switch (intExit)
			{
				case 2: // Cancel
					return;
				case 6: // Yes
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
				default:
					break;
			}

            // SQL: Connection
            using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Frm_Lst_Rcd works out the record to show from LstRcd (passed by ref) and Dsp_Rcd
                // loads it on a fresh connection.
                Dsp_Rcd(conn, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }

			// Moves focus to the next tab once the record is displayed.
			FormManager.Frm_Nxt_Tab(this);

			#endregion
		}

		/// <summary>
		/// Clears the issued state of the displayed purchase order after four gates pass:
		/// restricted-action check on the menu Tag, no unsaved changes, the user's save rights, and
		/// a Yes answer.
		/// </summary>
		public void mnu_RetractPO_Click(object eventSender, EventArgs eventArgs)
		{
			#region FORM LEVEL RESTRICTED SECURITY CHECK

			//do not allow user to Save/Update/Modify if read-only
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}

			#endregion

			#region Code

			// Refuses to retract while changes are pending, so the pending edits are not lost when
			// the form is reset afterwards.
			if (IsRecordChanged() != 0)
			{
				// You must save your changes before retracting this purchase order
				MBMessageBox.mbMsgBox("Reminder: Your changes need to be saved before you can retract this purchase order.");
				return;
			}

			#region Security
			// Sec_Msg decides from the current user and FrmSave whether to block the retraction;
			// true stops here.
			if (UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			#endregion

			if (MBMessageBox.mbMsgBox("Retracting this purchase order will clear the Issued date and the Batch number.\n\nDo you want to continue?", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
                // SQL: Transaction
                using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction tran = conn.BeginTransaction())
                        {
                            // Field names are tab separated (issdat, issbch). The value argument
                            // is a lone tab, giving two empty entries, which matches the prompt
                            // about clearing both. The row is found by recnum from Text1[0].
                            MiddleMan.IsUpdatedField(tran, "pchord", "issdat\tissbch", "\t", Text1[0].Text, "recnum", false);
                            tran.Commit();
                        }
                    }
                    catch (SQLException ex)
                    {
                        // A database error is logged and shown, and the method returns before the
                        // form is reset. The transaction is disposed without Commit.
                        Log.Exception(ex, "", "");
                        UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                        return;
                    }
                }

				// Only after a successful commit is the form cleared for a new entry.
				Mnu_New_Click(Mnu_New, eventArgs);
			}

			#endregion
		}

		/// <summary>
		/// Opens the Issue Purchase Orders window, retitled for retracting a whole batch, after the
		/// same restricted-action and unsaved-changes checks.
		/// </summary>
		public void mnu_RetractPOBatch_Click(object eventSender, EventArgs eventArgs)
		{
			#region FORM LEVEL RESTRICTED SECURITY CHECK

			//do not allow user to Save/Update/Modify if read-only
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}

			#endregion

			#region Code

			if (IsRecordChanged() != 0)
			{
				// You must save your changes before retracting purchase orders
				MBMessageBox.mbMsgBox("Reminder: Your changes need to be saved before you can retract purchase orders.");
				return;
			}

			// Prepare to issue purchase orders
			GlobalConstants.PmSave = FrmSave;
			// The batch value in Text1[37] is placed into the dialog's text box. The user's save
			// rights travel through GlobalConstants.PmSave, set just above.
			IssuePurchaseOrders.DefInstance.Text2.Text = Text1[37].Text;
			IssuePurchaseOrders.DefInstance.Text = "Purchase Order Retract Batch";
			FormManager.Frm_Shw_Frm(IssuePurchaseOrders.DefInstance, 1);

			#endregion
		}

		/// <summary>
		/// Saves the purchase order. Each failed check shows a message, often moves focus, and
		/// returns without writing anything. Only after every check passes are the header, lines,
		/// attachments and custom fields written in one transaction.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            #region Fields

            string JobCostNum = string.Empty;
			string numval = string.Empty;
			string DspOrd = string.Empty;
			string Query = string.Empty;
			decimal Recnum;
			Recnum = default(decimal);
			System.Text.StringBuilder piMessage = new System.Text.StringBuilder();
			piMessage.Append(string.Empty);
			string piSep = string.Empty;
			decimal prcval;
			prcval = default(decimal);
			string OvrBdg = string.Empty;
			string ovrSep = string.Empty;
			string crdl = string.Empty;
			string crdlSep = string.Empty;
			string crdv = string.Empty;
			string crdvSep = string.Empty;
			string qrycdl = string.Empty;
			string qrycdv = string.Empty;
			string lineSep = string.Empty;
			// Reset on every attempt, so Mnu_Print_Click never reuses a number from an earlier
			// save; it is set again only when a new record saves.
			lastNewRecordNumber = 0;

			int MaxCut = 0;

            #endregion Fields

            #region Code

            // An expired subscription blocks every save before anything else is checked.
            if (GlobalConstants.IsExpiredSubscription)
			{
				MessageStrings.Std_Msg(35, ref MaxCut, "");
				return;
			}

			// Supervisors skip the FrmSave rights check; other users with FrmSave 0 cannot save.
			if (!ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
			{
				if (FrmSave == 0)
				{
					MBMessageBox.mbMsgBox("You have not been granted rights to save/delete records in this company!");
					return;
				}
			}

			// prcval is the current record number; 0 means a new record. It later decides the
			// duplicate order check, which over-budget path runs, and where focus goes.
			prcval = MBString.Str_Num_Val(Text1[0].Text);
			// An empty or non-numeric job becomes "0", which the job-level security check below
			// rejects.
			GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();

			// Validate Control Entries
			if (FormManager.Frm_Vfy_Txt(this, prcval) == 0)
			{
				return;
			}

			//Check if entered job is a Job for Users subject to job level security
			if (GlobalConstants.UserSubjectToJobLevelSecurity && GlobalConstants.JobAct == "0")
			{
				MBMessageBox.mbMsgBox("Unable to save. Missing job entry which is required for users subject to job security.");
                FormManager.Frm_Set_Fcs(Text1[3]);
				return;
			}

            // SQL: Transaction
            using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
				// The locked-record and vendor-change checks apply only when the record already
				// exists in pchord.
				if (MiddleMan.RecordExists(conn, "pchord", Text1[0].Text.Trim(), "recnum"))
				{
					// A checked Check1[2] combined with LckEdt 1 refuses edits to the existing
					// record.
					if (Check1[2].CheckState == CheckState.Checked && LckEdt == 1)
					{
						MessageStrings.Std_Msg(32, ref MaxCut, string.Empty);
						return;
					}

					// Test if vendor has changed during edit
					if (CancelChangingVendor())
					{
						// When the user backs out of a vendor change, the vendor box is restored
						// from _poDisplayed as "number - name", e.g. "57 - Name", with the name
						// read from actpay.
						if (_poDisplayed != null && _poDisplayed.Vendor > 0)
						{
							string vndnme = MiddleMan.GetField(conn, "actpay", "vndnme", _poDisplayed.Vendor.ToString(), "recnum");
							Text1[22].Text = _poDisplayed.Vendor.ToString() + " - " + vndnme;
						}

						FormManager.Frm_Set_Fcs(Text1[22]);

						return;
					}

				}

				// Validate Grid Entries
				if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
				{
					// Any nonzero result from Dbs_Grd_Vld means a grid row failed validation.
					return;
				}

                #region User Defined Fields (UDFs) Section

                // numval is reused to receive the TableDotField of a missing required custom
                // field.
                numval = "";

				// Custom field data is loaded for this record if nothing has been loaded yet, so
				// the checks below have values to test.
				if (_udfMan.UDFData.Count == 0)
				{
					_udfMan.Populate(ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
				}

				// If the attached custom field screen is open, its controls are checked directly;
				// otherwise the stored values are checked and the screen is opened to show the bad
				// entry.
				if (_udfMan.UDFData.Count > 0)
				{
					// check field validation - required fields and validation tables values
					if (customFields != null && customFields.Visible)
					{
						customFields.Focus();
						if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(customFields, prcval) == 0)
						{
							return;
						}
						this.Focus();
					}
					else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
					{
						ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.HasInvalidEntry = true;
						ShowCustomFieldsScreen(false, true);
						return;
					}
				}

				// check if there are missing required fields
				if (!FormManager.HasUDFRequiredFields(_udfMan, prcval, out numval))
				{
					// A missing required field is focused on the open screen if there is one;
					// otherwise the shared UserDefinedFields form is told which field is missing
					// before it is shown.
					if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
					{
						customFields.MissingTableDotField = numval;
						customFields.Focus();
						customFields.SetFocusToMissingRequiredField();
					}
					else
					{
                        ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.MissingTableDotField = numval;
						ShowCustomFieldsScreen(false, true);
					}

					return;
				}

				#endregion


				#region Validate Serialized Parts

				// Checks every grid row and collects the failing row numbers for each rule in
				// comma-separated lists, e.g. rows 2 and 5 give "2, 5". A separator starts empty
				// and becomes ", " after the first entry.
				int qtyval = 0; int srlrec = 0;

				decimal srlnum; decimal linprc; decimal ddflag; decimal ddlumd;
				srlnum = default(decimal); linprc = default(decimal); ddflag = default(decimal); ddlumd = default(decimal);
				// Rows start at 1 and run to the last used row from Fnd_Lst; row 0 is not checked.
				for (int D = 1; D <= GridManager.Fnd_Lst(Grid1); D++)
				{
					// Column 1 holds the part number looked up in tkfprt, 5 the quantity, 6 the
					// price, and 17 and 18 the values the inventory messages below describe.
					srlnum = MBString.Str_Num_Val(Grid1.get_TextMatrix(D, 1));
					qtyval = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(D, 5));
					linprc = MBString.Str_Num_Val(Grid1.get_TextMatrix(D, 6));
					ddflag = MBString.Str_Num_Val(Grid1.get_TextMatrix(D, 17));
					ddlumd = MBString.Str_Num_Val(Grid1.get_TextMatrix(D, 18));

					// The quantity is cast to int, so 1.5 becomes 1 and passes. Only quantities
					// above 1 trigger the tkfprt serinv lookup, one query per such row.
					if (qtyval > 1)
					{
						//Serialized parts may only be ordered with a quantity of 1
						srlrec = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "tkfprt", "serinv", srlnum.ToString(), "recnum"));
						if (srlrec != 0)
						{
							// A row is listed only when the part's serinv value is nonzero.
							piMessage.Append(piSep + D.ToString().Trim());
							piSep = ", ";
						}
					}

					//Adding validation for inv loc and inv acc
					if (ddflag != 0 && ddlumd != ZalriRix.BusinessLogic.LedgerProps.LgrDed[3])
					{
						// A nonzero column 17 paired with a column 18 other than LgrDed[3] breaks
						// the rule in the first inventory message.
						OvrBdg = OvrBdg + ovrSep + D.ToString();
						ovrSep = ", ";
					}
					// Rows posting to LgrDed[3] are checked two ways: for a missing column 17
					// value, and for a tkfprt stkitm value of 0. One row can land in both lists.
					if (ddlumd == ZalriRix.BusinessLogic.LedgerProps.LgrDed[3] && ddlumd > 0)
					{
						if (ddflag == 0)
						{
							crdl = crdl + crdlSep + D.ToString();
							crdlSep = ", ";
						}
						if (MBString.Str_Num_Val(MiddleMan.GetField(conn, "tkfprt", "stkitm", srlnum.ToString(), "recnum")) == 0)
						{
							crdv = crdv + crdvSep + D.ToString();
							crdvSep = ", ";
						}
					}

					//.. Validate proper use of AR, AP or Service account
					if (ddlumd > 0)
					{
						// Column 18 matching LgrDed[1], [2] or [6] is rejected; a value of 0 skips
						// this check.
						if (ddlumd == ZalriRix.BusinessLogic.LedgerProps.LgrDed[1] || ddlumd == ZalriRix.BusinessLogic.LedgerProps.LgrDed[2] || ddlumd == ZalriRix.BusinessLogic.LedgerProps.LgrDed[6])
						{
							qrycdl = qrycdl + lineSep + D.ToString();
							lineSep = ", ";
						}
					}

					//.. Validate that prices are not negative
					if (linprc < 0)
					{
						// A negative price is rejected here; a negative quantity is still
						// accepted, which is how the message says to enter negative totals.
						qrycdv = qrycdv + lineSep + D.ToString();
						lineSep = ", ";
					}
				}

				// The lists are reported in a fixed order and only the first non-empty one is
				// shown, so the user fixes one rule at a time.
				if (piMessage.ToString() != "")
				{
					MBMessageBox.mbMsgBox("Unable to save. Serialized parts need to have a quantity of 1.\n\nSee the following rows: " + piMessage.ToString());
					return;
				}

				if (OvrBdg != "")
				{
					MBMessageBox.mbMsgBox("Unable to save. Parts listing an Inventory Location need to also post to the Inventory ledger account.\n\nSee the following rows: " + OvrBdg);
					return;
				}

				if (crdl != "")
				{
					MBMessageBox.mbMsgBox("Unable to save. Parts posting to the Inventory ledger account need to also include an Inventory Location.\n\nSee the following rows: " + crdl);
					return;
				}

				if (crdv != "")
				{
					MBMessageBox.mbMsgBox("Unable to save. Parts posting to the Inventory ledger account need to be marked as a stock item in option 9-2!\n\nSee the following rows: " + crdv);
					return;
				}

				if (qrycdl != "")
				{
					MBMessageBox.mbMsgBox("Unable to save. Use of A/R, A/P or Service Receivables accounts not allowed in grids.\n\nSee the following rows: " + qrycdl);
					return;
				}

				if (qrycdv != "")
				{
					MBMessageBox.mbMsgBox("Unable to save. You need to enter Prices as positive amounts. To generate an entry with a negative Total, enter a negative Quantity.\n\nSee the following rows: " + qrycdv);
					return;
				}

				#endregion


				// Totals are recalculated so the saved header matches the current lines.
				Clc_Ttl();

				// An empty order number gets the next value for the field bound to Text1[1].
				if (Text1[1].Text == "")
				{
					Text1[1].Text = MiddleMan.GetNextField(conn, Text1[1].DataField);
				}
				else
				{
					// The duplicate order number check runs only for new records. The number is
					// padded to 20 characters and uppercased to match the stored ordnum, so "po-7"
					// is compared as "PO-7" plus padding.
					if (MBString.Str_Num_Val(Text1[0].Text) == 0)
					{
						if (MiddleMan.RecordExists(conn, "pchord", MBString.Str_Pad_Wrd(Text1[1].Text, 20, false).ToUpper(), "ordnum"))
						{
							MBMessageBox.mbMsgBox("Unable to save. Order number already exists!");
							FormManager.Frm_Set_Fcs(Text1[1]);
							return;
						}
					}
				}
				// If the job is completed or closed then give the user the option to save
				if ((Text1[3].BackColor == SystemColors.Window) && (mblnDisplayedClosedJobReminder == false) && (Text1[3].Text.Trim().Length > 0))
				{
                    // SQL: Connection

                    int status = ZalriRix.BusinessLogic.JobWarnings.GetJobSystemStatus(conn, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text));
					// The comparison with 5 and 6 follows the reminder text about completed or
					// closed jobs. The flag is set before asking, so the reminder is shown only
					// once while mblnDisplayedClosedJobReminder stays true.
					if (status == 5 || status == 6)
					{
						mblnDisplayedClosedJobReminder = true;
						if (MBMessageBox.mbMsgBox("Reminder: The job has a completed or closed system status.\n\nDo you want to save this purchase order anyway?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							// OK to save the document
						}
						else
						{
							// Don't save the document
							FormManager.Frm_Set_Fcs(Text1[3]);
							return;
						}
					}
				}

				// PurchaseOrderOverBudget fills this dictionary. A true result aborts the save;
				// otherwise any entries left in it trigger an alert after the lines are written.
				Dictionary<int, string> overBudgetPhases = new Dictionary<int, string>();
				// New records are always checked against the budget. Existing ones are checked
				// only when _verifyOverBudget is set and CheckExitingRecordForPOOverBudget reports
				// a need.
				if (prcval == 0)
				{
					//we are creating a new record here so check the job budget
					if (PurchaseOrderOverBudget(conn, ref overBudgetPhases))
					{
						//return if there is an phase which will go over budget
						return;
					}
				}
				else if (_verifyOverBudget)
				{
					// Both conditions must hold before an existing record is run through the
					// budget check again.
					if (CheckExitingRecordForPOOverBudget(conn))
					{
						if (PurchaseOrderOverBudget(conn, ref overBudgetPhases))
						{
							//return if there is an phase which will go over budget
							return;
						}
					}
				}

				// If the account and cost type check fails, the method ends with nothing written.
				if (IsValidAccountAndCostType(conn))
				{
					//If PO type is CO (Change Order), it will unchecked the Check Box which is used to indicate that CO material was added to PO
					if (MBString.Str_Num_Val(PchComb[1].Text) == 5)
					{
						Check1[1].Checked = false;
					}

					//Saves the Posted Entry 
					try
					{
						using (Transaction tran = conn.BeginTransaction())
						{
							string purecno = string.Empty;

							// Attempt to save the main PO record
							Recnum = DBFunctions.Dbs_Sav_Frm(tran, ref LstRcd, ThsFle, this, string.Empty, out purecno);
							// A zero record number from Dbs_Sav_Frm means the header did not save.
							// Returning inside the using block disposes the transaction without
							// Commit, so nothing is written.
							if (Recnum == 0)
							{
								return;
							}

							// Attempt to save the Purchase Order lines
							Dictionary<string, string> lookup = new Dictionary<string, string>();
							// Lines are tied to the header through purecno (the out value from
							// Dbs_Sav_Frm) and the new record number, given to SaveGrid as the
							// _idref and recnum keys.
							lookup.Add("_idref", purecno);
							lookup.Add("recnum", Recnum.ToString());

							DBFunctions.SaveGrid(tran, "pcorln", Grid1, lookup);

							// Save Attachments
							_dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[3].Text), Recnum);
							// Attachments and custom fields use the same transaction, so an error
							// before Commit leaves none of the header, lines, attachments or
							// fields saved.
							_dropMan.Save(tran);

							_udfMan.UpdateParentRecord(Recnum);
							_udfMan.Save(tran, purecno);

							//Generate PO overbudget notification event
							if (overBudgetPhases.Count > 0)
							{
								// An alert is built only when someone subscribes to over-budget
								// events; POOverBudget is always true here because the dictionary
								// is non-empty.
								if (ProgramAlertManager.POOverBudgetSubscribersExist(tran))
								{
									ProgramAlertManager.ProgramAlert alert = ProgramAlertManager.InitializeAlert();
									alert.RecordNumber = Recnum;
									alert.TransactionSource = 99;
									alert.TransactionEnteredBy = GlobalConstants.CurUsr;
									alert.DrillTable = "pchord";
									alert.POOverBudget = overBudgetPhases.Count > 0;
									alert.POOverBudgetList = overBudgetPhases;
									alert.POJob = MBString.Str_Num_Val(Text1[3].Text);
									ProgramAlertManager.SendProgamAlerts(tran, alert);
								}
							}

							// Commit Main Transaction 
							tran.Commit();
						}
					}
					catch (SQLException ex)
					{
						// Only SQLException is caught here; it is logged, shown, and the form
						// keeps its unsaved state.
						Log.Exception(ex, "", "");
						UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
						return;
					}

					// When AssNew is -1, Dbs_Sav_Frm_AssNewMsg is called with the new record
					// number.
					if (GlobalConstants.AssNew == -1)
					{
						DBFunctions.Dbs_Sav_Frm_AssNewMsg(Recnum);
					}

					// The change state is cleared on both the form and the custom field manager;
					// Print and Recall test it to see whether this save succeeded.
					Changes = 0;
					_udfMan.Changes = false;

					bool shouldOfferSchedule = false;

					// Job, phase and task are read into locals before Mnu_New_Click clears the
					// form, because the schedule step after the reset needs them.
					decimal jobnum = MBString.Str_Num_Val(Text1[3].Text);
					decimal phsnum = MBString.Str_Num_Val(Text1[8].Text);
					decimal tsknum = MBString.Str_Num_Val(Text1[11].Text);

					// SQL: Execute
					#region Schedule Actions

					if (Mnu_OpenSchedule.Enabled && Text1[5].Text != OrgSchd)
					{
						// Make sure we had to have a pre-existing PO to show date change message
						if (Text1[0].Text.Trim().Length > 0 && Text1[5].Text.Trim().Length > 0 && jobnum > 0 && tsknum > 0)
						{
							// Check if this purchase order is already part of this schedule and offer to display it
							Query = "Select recnum from schlin where recnum = " + jobnum.ToString() + " and phsnum = " + phsnum.ToString() + " and tsknum = " + tsknum.ToString();

							// The schedule prompt appears only if the changed scheduled date
							// (Text1[5] differs from OrgSchd) belongs to an existing PO whose job,
							// phase and task already have a schlin row.
							if (MiddleMan.Dbs_Qry_Cnt(conn, Query) > 0)
							{
								// Offer to show the related schedule
								if (MBMessageBox.mbMsgBox("You have made a change to the Scheduled date for this PO.\n\nDo you want to make changes to the job schedule now?", MessageBoxButtons.YesNo) == DialogResult.Yes)
								{
									shouldOfferSchedule = true;
								}
							}
						}
					}

					#endregion Schedule Actions

					// Text1[31] is kept before the reset so the order can be looked up afterwards
					// by ordnum.
					JobCostNum = Text1[31].Text;
					// Clears the form for the next entry; everything after this reads only the
					// values captured above.
					Mnu_New_Click(Mnu_New, eventArgs);

					// After saving a new record, focus goes to the order number and the new number
					// is kept for Mnu_Print_Click.
					if (prcval == 0)
					{
						FormManager.Frm_Set_Fcs(Text1[1]);
						lastNewRecordNumber = Recnum;
					}

					// When OnNewOrder is -1 it is cleared, and the order whose number was in
					// Text1[31] is reopened: the padded ordnum is looked up in pchord, its recnum
					// is placed in Text1[0], and ENTER is sent to load it.
					if (OnNewOrder == -1)
					{
						OnNewOrder = 0;

						DspOrd = JobCostNum.Trim().ToUpper();
						DspOrd = MBString.Str_Pad_Wrd(DspOrd, 20, false);
						Query = MiddleMan.GetField(conn, "pchord", "recnum", DspOrd, "ordnum");
						if (Query != "")
						{
							Text1[0].Text = Query;
							FormManager.Frm_Set_Fcs(Text1[0]);
							System.Windows.Forms.SendKeys.Send("{ENTER}");
						}
					}

					if (shouldOfferSchedule)
					{
						GlobalConstants.RcpJob = jobnum.ToString();
						GlobalConstants.RcpPhs = phsnum.ToString();

						//"schedl" will trigger loading the date changed message
						FormManager.Frm_Shw_Tbl("schedl");
					}

					// When OnlFrm is nonzero, the saved record number is returned to the caller
					// through DlgTxt and the form closes.
					if (OnlFrm != 0)
					{
						GlobalConstants.DlgTxt = Recnum.ToString();
						Mnu_Exit_Click(Mnu_Exit, eventArgs);
					}

					// When XMLFrm is nonzero, XMLCancel is set to 0 before the form closes.
					if (GlobalConstants.XMLFrm != 0)
					{
						GlobalConstants.XMLCancel = 0;
						Mnu_Exit_Click(Mnu_Exit, eventArgs);
					}
				}
            } // End using connection

            #endregion
        }

		/// <summary>
		/// Saves the form's contents and custom fields as a template under the key "M6M6M1", the
		/// same key Mnu_Template_Click loads from.
		/// </summary>
		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			#region Code
			FormManager.Frm_Sve_Tmp(this, "M6M6M1", _udfMan);
			#endregion
		}

		/// <summary>
		/// Opens the record this order was created from, picked by the source kind in Text1[35] and
		/// found through the source number in Text1[31].
		/// </summary>
		public void Mnu_Source_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // SQL: Connection
            using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                #region Fields

                string Qry = string.Empty;
				string Fnd = string.Empty;
				string JCm = string.Empty;
				string QteTsk = string.Empty;
				int SrcNme = 0;

				#endregion Fields

				#region Code

				// Kinds 1, 3, 4 and 5 are handled; any other value, including 0 for a blank box,
				// does nothing.
				SrcNme = (int)MBString.Str_Num_Val(Text1[35].Text);

				switch (SrcNme)
				{
					case 1 :

						// Orders which came from PO Quotes
						QteTsk = MBString.Str_Pad_Wrd(Text1[31].Text, 20, false);
						// GetField returns an empty string when no row matches, which leads to the
						// not-found message.
						Fnd = MiddleMan.GetField(conn, "pchord", "RecNum", QteTsk, "ordnum");

						if (Fnd.Length > 0)
						{
							GlobalConstants.DlgDrl = Fnd;
							FormManager.Frm_Shw_Tbl("pchord");
						}
						else
						{
							MBMessageBox.mbMsgBox("Unable to locate matching record in Purchase Orders table.");
						}
						break;
					case 3 :

						// Orders which came from RFPs
						QteTsk = MBString.Str_Pad_Wrd(Text1[31].Text, 20, false);
						// Quotes in the number are doubled for the SQL literal; the match also
						// requires the vendor, job and phase of this order.
						JCm = "Select recnum from reqprp Where Ucase$(reqprp.reqnum) = '" + QteTsk.Replace("'", "''") + " ' " +
							"And vndnum = " + MBString.Str_Num_Val(Text1[22].Text) + " " +
							"And jobnum = " + MBString.Str_Num_Val(Text1[3].Text) + " " +
							"And phsnum = " + MBString.Str_Num_Val(Text1[8].Text);

						string[] arry = new string[2];
						// When rows come back, the first one is split into a string array and
						// element 1 is taken as the found key. With no rows, Fnd stays empty.
						RowData rs = MiddleMan_Extensions.ReadData(conn, JCm);
						List<string> fdl = rs.GetFieldData();
						if (fdl.Count > 0)
						{
							arry = MBString.ConvertToStringArray(fdl[0]);
							Fnd = arry[1];
						}

						if (Fnd.Length > 0)
						{
							GlobalConstants.DlgDrl = Fnd;
							FormManager.Frm_Shw_Tbl("reqprp");
						}
						else
						{
							MBMessageBox.mbMsgBox("Unable to locate matching record in Request for Proposal table.");
						}
						break;
					case 4 :

						// Orders which came from Service Invoice
						QteTsk = MBString.Str_Pad_Wrd(Text1[31].Text, 20, false);
						Fnd = MiddleMan.GetField(conn, "srvinv", "RecNum", QteTsk, "ordnum");

						if (Fnd.Length > 0)
						{
							GlobalConstants.DlgDrl = Fnd;
							FormManager.Frm_Shw_Tbl("srvinv");
						}
						else
						{
							MBMessageBox.mbMsgBox("Unable to locate matching record in Service Invoices table.");
						}
						break;
					case 5 :

						// Orders which came from Change Orders 
						QteTsk = MBString.Str_Pad_Wrd(Text1[31].Text, 8, false);

						// Change order numbers are padded to 8 characters, unlike the 20 used for
						// the other sources, and are matched on job and phase only.
						JCm = "Select recnum from prmchg Where Ucase$(prmchg.chgnum) = '" + QteTsk.Replace("'", "''") + " ' " +
							"And jobnum = " + MBString.Str_Num_Val(Text1[3].Text) + " " +
							"And phsnum = " + MBString.Str_Num_Val(Text1[8].Text);

						arry = new string[2];
						RowData rsl = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(conn, JCm);
						List<string> fdlDt = rsl.GetFieldData();
						if (fdlDt.Count > 0)
						{
							arry = MBString.ConvertToStringArray(fdlDt[0]);
							Fnd = arry[1];
						}

						if (Fnd.Length > 0)
						{
							GlobalConstants.DlgDrl = Fnd;
							FormManager.Frm_Shw_Tbl("prmchg");
						}
						else
						{
							MBMessageBox.mbMsgBox("Unable to locate matching record in Change Orders table.");
						}
						break;
				} // switch SrcNme

				#endregion
            } // using (SQL.Connection conn ...
		}

		/// <summary>
		/// Lets the user choose a template for this form and, if one was chosen, loads it and
		/// rebuilds the dependent values the same way Paste does.
		/// </summary>
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // SQL: Connection
            using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                #region Code

                // The Templates form reads this key. A non-empty GlobalConstants.DlgTxt afterwards
                // names the chosen template; empty means nothing was chosen.
                GlobalConstants.TmpltFrm = "M6M6M1";
				FormManager.Frm_Shw_Frm(Templates.DefInstance, 1);
				if (GlobalConstants.DlgTxt != "")
				{
					FormManager.Frm_Lod_Tmp(this, "M6M6M1", GlobalConstants.DlgTxt, ref Changes, ref EntDta, _udfMan);
					DisplayImportantNote("");
					//if user defined fields are on [Templates] tab show boltedon screen
					if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
						ShowCustomFieldsScreen(true, false);

					Get_Vnd_Dft(conn);
					GetTaxDistrictCostTypeTaxability(conn);
					GetJobCostTypeTaxability(conn);

					Clc_Ttl();

					_dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
				}

				// The Template menu is turned off when NumTmpl is 0.
				if (GlobalConstants.NumTmpl == 0)
				{
					Mnu_Template.Enabled = false;
				}

				#endregion
			}
		}

		/// <summary>
		/// Undo applies to the grid editor Text2 when it has focus; otherwise Ctrl+Z is sent to the
		/// focused control.
		/// </summary>
		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			#region Code

			// The control name is uppercased so the check works regardless of how the name is
			// cased.
			if (ActiveControl.Name.ToUpper() == "TEXT2")
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
				return;
			}

			System.Windows.Forms.SendKeys.Send("^Z");

			#endregion
		}

		#endregion Methods
	} // class Frm6_6_1
}
