/*
 * Removes a job and the records that depend on it, one table at a time, with every read and delete
 * running inside the one transaction the caller passes in. For most tables it reads the record
 * numbers of rows whose jobnum matches, deletes each row through MiddleMan.DeleteRecord and then
 * clears that row's attachments through AttachmentsManager. Tables whose record number equals the
 * job number are cleared with a single MiddleMan.DeleteRecords call instead. Several document
 * tables also drop their linked routin rows, inventory allocations in status 3 pass through
 * InventoryProcessor.Rev_Hld before deletion, and WIP subaccounts are checked through GL before
 * their lgrsub rows go. The job's own actrec row is removed last, and committing or rolling back
 * the transaction is left to the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.BusinessLogic
{
    public static partial class Ledger
    {
        /// <summary>
        /// Returns true only when every section runs to the end. It returns false right away after
        /// a message box when a checked delete or a WIP check fails. It also returns false after
        /// logging when the data layer throws a NorveTor SQLException. Exceptions of any other type
        /// are not caught here. An early return does not undo anything: rows already deleted in
        /// earlier sections stay pending in the transaction until the caller commits or rolls it
        /// back.
        /// </summary>
        private static bool DeletedJob(NorveTor.SQL.Transaction transaction, bool isArchiving, decimal JobNbr)
        {
            #region Local Variables

            // Each table section has a flag and a counter. The flag turns true once at least one
            // row was read. The counter is the write index into arrRecs: it is incremented before
            // use, so the first record number goes into slot 1 and slot 0 is never filled.
            bool _PCInvDel = false;
            int count_PCInvDel = 0;

            // The same flag and counter pattern repeats for every table read row by row. Each pair
            // is used only inside its own section, so the counts never mix between tables.
            bool _RecCPayDel = false;
            int count_RecCPayDel = 0;

            bool _POrdDel = false;
            int count_POrdDel = 0;

            bool _SubConDel = false;
            int count_SubConDel = 0;

            bool _InvADel = false;
            int count_InvADel = 0;

            bool _PriChgDel = false;
            int count_PriChgDel = 0;

            bool _RecInvDel = false;
            int count_RecInvDel = 0;

            bool _AIADel = false;
            int count_AIADel = 0;

            bool _LonFrmDel = false;
            int count_LonFrmDel = 0;

            bool _UniBillDel = false;
            int count_UniBillDel = 0;

            bool _ReqPropDel = false;
            int count_ReqPropDel = 0;

            bool _ReqInfDel = false;
            int count_ReqInfDel = 0;

            bool _TrnMtlDel = false;
            int count_TrnMtlDel = 0;

            bool _SubMtlDel = false;
            int count_SubMtlDel = 0;

            bool _PlanRecDel = false;
            int count_PlanRecDel = 0;

            bool _FldRptDel = false;
            int count_FldRptDel = 0;

            bool _PunLstDel = false;
            int count_PunLstDel = 0;

            bool _CorespDel = false;
            int count_CorespDel = 0;

            // This pair belongs to the inventory allocation section, which also reads a status
            // column, so its rows carry two fields instead of one.
            bool _BInvDel = false;
            int count_BInvDel = 0;

            // Starts true and is cleared only by the SQLException catch. Every other failure
            // returns false directly, so this variable carries only the exception outcome to the
            // final return.
            bool _DelIt = true;
            // strQ is rebuilt before each query and reused across all sections, including the
            // routin cleanup queries built inside the delete loops.
            string strQ = "";
            string strF = string.Empty;
            string strField = "";

            #endregion

            try
            {
                // The early sections build their select list from strF. Later sections write
                // recnum into the query text directly, so both forms read the same single column.
                strField = "recnum";
                strF = strField;

                //--------------------
                // BEGIN Invoice Header
                //--------------------

                strQ = "Select " + strF + " from acrinv where jobnum = " + JobNbr.ToString();

                // This allocation is replaced by the array that ConvertToStringArray returns for
                // each row, so its size does not limit what is read. arrRecs is reset to null so a
                // section with no rows never touches the previous section's numbers.
                var x = new string[1 + 1];
                string[] arrRecs = null;

                // The read runs on the same transaction as the deletes. Rows removed earlier in
                // this method are therefore already gone from what later reads see. GetFieldData
                // returns one string per row, which is split into fields below.
                RowData rdSelect = MiddleMan.ReadData(transaction, strQ);
                List<string> fldReadD = rdSelect.GetFieldData();

                // DoEvents lets the form process pending window messages between database steps,
                // so the interface keeps redrawing during a long removal. Because it runs on the
                // calling thread, user interface events can fire partway through the removal.
                Application.DoEvents();

                // With zero rows, arrRecs stays null and the flag stays false. The delete block
                // below is then skipped, so GetUpperBound is never called on a null array.
                if (fldReadD.Count > 0)
                {
                    // The array is sized Count + 1 to hold 1-based slots. For example, 3 rows give
                    // a length of 4, slots 1 to 3 are filled, and GetUpperBound(0) returns 3.
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        // ConvertToStringArray places the first selected column at index 1, as the
                        // read of x[1] below shows. With only recnum selected, x[1] is the record
                        // number as text.
                        x = MBString.ConvertToStringArray(values);

                        // The counter rises once per row. After the loop it equals fldReadD.Count,
                        // which is the array's upper bound.
                        count_InvADel += 1;
                        _InvADel = true;
                        // All record numbers are gathered before any delete, so the delete loop
                        // works from this array and not from the row list while it is being
                        // walked.
                        arrRecs[count_InvADel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                // The flag is true exactly when rows were read and arrRecs was allocated. It
                // therefore guards the loop against a null array.
                if (_InvADel == true)
                {
                    // Runs from 1 to the upper bound, matching the slots filled above and skipping
                    // the empty slot 0.
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // Deletes one acrinv row whose recnum equals the text value. Attachments
                        // are cleared only after this returns true, so a failed delete leaves its
                        // attachments untouched.
                        if (MiddleMan.DeleteRecord(transaction, "acrinv", arrRecs[i], "recnum") == true)
                        {
                            // Str_Num_Val turns the text record number into the decimal key that
                            // DeleteAttachments takes, the same type the job-keyed calls pass as
                            // JobNbr.
                            AttachmentsManager.DeleteAttachments(transaction, "acrinv", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            // The first failed invoice delete ends the whole job removal. Invoices
                            // deleted in earlier passes of this loop remain deleted within the
                            // transaction.
                            MBMessageBox.mbMsgBox("Job removal failed while deleting A/R invoice information.");
                            // No later section runs after this return, so the actrec job row is
                            // still present when removal stops here.
                            return false;
                        } /* end of if StatusOutcome */
                        // Called once per deleted invoice, so a job with many invoices still lets
                        // the window repaint between rows.
                        Application.DoEvents();
                    }
                }
                //------------------
                // END Invoice Header
                //------------------
                // BEGIN Recurring Invoice Header
                //-------------------------------
                strQ = "Select " + strF + " from rccrec where jobnum = " + JobNbr.ToString();
                // This reset applies per section. Without it, an empty rccrec result would still
                // leave arrRecs pointing at the acrinv numbers, although the flag check below
                // would keep them from being used.
                x = new string[1 + 1];
                arrRecs = null;

                // Same pattern as the invoices: read rccrec rows for this job, collect their
                // recnum values, then delete each one together with its attachments.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                // For example, 2 recurring invoices give an array of length 3, with slots 1 and 2
                // holding their record numbers.
                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_RecInvDel += 1;
                        _RecInvDel = true;
                        arrRecs[count_RecInvDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                // Uses its own flag, so a job with invoices but no recurring invoices skips this
                // loop.
                if (_RecInvDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // A false result here stops the removal after every acrinv row for the job
                        // is already deleted.
                        if (MiddleMan.DeleteRecord(transaction, "rccrec", arrRecs[i], "recnum") == true)
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "rccrec", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting recurring A/R invoice information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //-----------------------
                // END Recurring Invoice
                //-----------------------
                // BEGIN Purchases Header
                //-----------------------
                strQ = "Select " + strF + " from acpinv where jobnum = " + JobNbr.ToString();

                // The payables sections mirror the receivables ones: acpinv first, then rccpay,
                // each with its own counter and flag.
                x = new string[1 + 1];
                arrRecs = null;

                // Reads acpinv rows by jobnum within the same transaction.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_PCInvDel += 1;
                        _PCInvDel = true;
                        arrRecs[count_PCInvDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_PCInvDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // A payables invoice's attachments go only after its own row is deleted.
                        if (MiddleMan.DeleteRecord(transaction, "acpinv", arrRecs[i], "recnum") == true)
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "acpinv", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            // The message names the table group whose delete failed, so the user
                            // can tell how far the removal got.
                            MBMessageBox.mbMsgBox("Job removal failed while deleting A/P invoice information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //------------------
                // END Purchases Header
                //--------------------
                // BEGIN Recurring Purchases Header
                //--------------------
                strQ = "Select " + strF + " from rccpay where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads the job's rccpay rows in the same way as acpinv.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_RecCPayDel += 1;
                        _RecCPayDel = true;
                        arrRecs[count_RecCPayDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_RecCPayDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // Each rccpay row is deleted by its recnum, then its attachments are
                        // cleared.
                        if (MiddleMan.DeleteRecord(transaction, "rccpay", arrRecs[i], "recnum") == true)
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "rccpay", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting recurring A/P invoice information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //-----------------------
                // END Recurring Purchases
                //------------------------
                // BEGIN Purchase Order
                //------------------------
                strQ = "Select " + strF + " from pchord where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads the pchord rows for the job; each record number is deleted separately so
                // that its attachments can be cleared by the same key.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_POrdDel += 1;
                        _POrdDel = true;
                        arrRecs[count_POrdDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_POrdDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // A purchase order delete failure returns false before the change and
                        // subcontract sections run.
                        if (MiddleMan.DeleteRecord(transaction, "pchord", arrRecs[i], "recnum") == true)
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "pchord", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting purchase order information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //-------------------
                // END Purchase Order
                //-------------------
                // BEGIN Prime Change
                //-------------------
                strQ = "Select " + strF + " from prmchg where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads the prmchg rows for this job.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_PriChgDel += 1;
                        _PriChgDel = true;
                        arrRecs[count_PriChgDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_PriChgDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // Each prmchg row is deleted by recnum, then its attachments are cleared.
                        if (MiddleMan.DeleteRecord(transaction, "prmchg", arrRecs[i], "recnum") == true)
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "prmchg", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting prime change information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //-------------
                // END Prime Change
                //-------------
                // BEGIN GroupWorkChange
                //----------------------
                strQ = "Select " + strF + " from jobcst where jobnum = " + JobNbr.ToString();
                // DeleteRecords takes a select statement and removes the rows it returns, here
                // every jobcst row for the job. Its result is not read, so this step cannot stop
                // the removal, and no attachments are cleared for these rows.
                MiddleMan.DeleteRecords(transaction, strQ);

                Application.DoEvents();
                //--------------------
                // END GroupWorkChange
                //--------------------
                // BEGIN SubContract
                //------------------
                strQ = "Select " + strF + " from subcon where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads the subcon rows for the job with the same collect-then-delete pattern.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_SubConDel += 1;
                        _SubConDel = true;
                        arrRecs[count_SubConDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_SubConDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // Each subcontract row is deleted by recnum, and its attachments follow on
                        // success.
                        if (MiddleMan.DeleteRecord(transaction, "subcon", arrRecs[i], "recnum") == true)
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "subcon", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting subcontract information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //----------------
                // END SubContract
                //----------------
                // BEGIN Job Schedule
                //-------------------
                strQ = "Select recnum from schedl where recnum = " + JobNbr.ToString(); // schedule record numbers are the same as the job number for key fields
                // The schedl row is keyed by a recnum equal to the job number, so the job number
                // itself selects it. The result is not checked.
                MiddleMan.DeleteRecords(transaction, strQ);

                Application.DoEvents();

                // Attachments are cleared under JobNbr whether or not a schedule row existed,
                // because the key is the job number and not a record read from the table.
                AttachmentsManager.DeleteAttachments(transaction, "schedl", JobNbr);

                Application.DoEvents();
                //--------------------
                // END Job Schedule
                //--------------------
                // BEGIN AIAForm
                //------------------

                strQ = "Select " + strF + " from aiafrm where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads aiafrm rows by jobnum.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_AIADel += 1;
                        _AIADel = true;
                        arrRecs[count_AIADel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_AIADel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // Each AIA form row is deleted by recnum before its attachments are
                        // cleared.
                        if (MiddleMan.DeleteRecord(transaction, "aiafrm", arrRecs[i], "recnum") == true)
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "aiafrm", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting AIA information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //--------------
                // END AIA Form
                //--------------
                // BEGIN Lien Form
                //-------------------
                strQ = "Select " + strF + " from lonfrm where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads lonfrm rows by jobnum.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_LonFrmDel += 1;
                        _LonFrmDel = true;
                        arrRecs[count_LonFrmDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_LonFrmDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // Same delete-then-clear-attachments step for each lonfrm row.
                        if (MiddleMan.DeleteRecord(transaction, "lonfrm", arrRecs[i], "recnum") == true)
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "lonfrm", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            // A failure stops the removal before the budget, time punch and unit
                            // tables are touched.
                            MBMessageBox.mbMsgBox("Job removal failed while deleting loan form information.");
                            return false;
                        }
                        Application.DoEvents();
                    }
                }
                //----------------
                // END Lien Form
                //----------------
                // BEGIN Budget
                //---------------
                strQ = "Select recnum from budget where recnum = " + JobNbr.ToString(); // budget record numbers are the same as the job number for key fields
                // The budget row shares the job number as its recnum, so it is selected directly
                // by JobNbr. The result is not read.
                MiddleMan.DeleteRecords(transaction, strQ);

                Application.DoEvents();

                // Budget attachments are keyed by the job number, matching the row's recnum.
                AttachmentsManager.DeleteAttachments(transaction, "budget", JobNbr);

                Application.DoEvents();
                //-------------
                // END Budget
                //-------------
                // BEGIN Time Punch
                //-----------------
                strQ = "Select recnum from ptotkf where recnum = " + JobNbr.ToString(); // time punch record numbers are the same as the job number for key fields
                // Time punch rows in ptotkf are selected by recnum equal to the job number and
                // removed in one call.
                MiddleMan.DeleteRecords(transaction, strQ);

                Application.DoEvents();

                // Attachments for ptotkf are cleared under the job number.
                AttachmentsManager.DeleteAttachments(transaction, "ptotkf", JobNbr);

                Application.DoEvents();
                //-------------
                // END Time Punch
                //-------------
                // BEGIN Unit Bill
                //--------------------
                strQ = "Select " + strF + " from untbll where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads untbll rows by jobnum and collects their record numbers.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_UniBillDel += 1;
                        _UniBillDel = true;
                        arrRecs[count_UniBillDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_UniBillDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // Each unit bill row is deleted by recnum, then its attachments are
                        // cleared.
                        if (MiddleMan.DeleteRecord(transaction, "untbll", arrRecs[i], "recnum") == true)
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "untbll", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting unitary billing information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }

                //-----------------
                // END Unit Bill
                //----------------
                // BEGIN Unit Proposal
                //-------------------
                if (MiddleMan.RecordExists(transaction, "untprp", JobNbr.ToString(), "recnum") == true)
                {
                    // The RecordExists check around this call means a missing untprp row is
                    // skipped quietly. Only a row that exists but fails to delete counts as a
                    // failure.
                    if (MiddleMan.DeleteRecord(transaction, "untprp", JobNbr.ToString(), "recnum") == true)
                    {
                        // The proposal's recnum is the job number, so its attachments are cleared
                        // under JobNbr.
                        AttachmentsManager.DeleteAttachments(transaction, "untprp", JobNbr);
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("Job removal failed while deleting unitary proposal information.");
                        return false;
                    } /* end of if StatusOutcome */
                    Application.DoEvents();
                }
                //----------------
                // END Unit Proposal
                //----------------
                // BEGIN Proposal
                //---------------
                strQ = "Select recnum from propsl where recnum = " + JobNbr.ToString(); // proposal record numbers are the same as the job number for key fields
                // The propsl row is keyed by the job number and removed in a single unchecked
                // call.
                MiddleMan.DeleteRecords(transaction, strQ);

                Application.DoEvents();

                // Proposal attachments are cleared under the job number whether or not a row was
                // found.
                AttachmentsManager.DeleteAttachments(transaction, "propsl", JobNbr);

                Application.DoEvents();
                //-------------
                // END Proposal
                //-------------
                // BEGIN Change Order
                //-------------------
                strQ = "Select recnum from cstcmp where recnum = " + JobNbr.ToString();
                // cstcmp rows with recnum equal to the job number are removed. No attachments are
                // cleared for this table.
                MiddleMan.DeleteRecords(transaction, strQ);

                Application.DoEvents();
                //-----------------
                // END Change Order
                //-----------------
                // BEGIN Completed Job
                //-------------------
                strQ = "Select recnum from hrscmp where recnum = " + JobNbr.ToString();
                // hrscmp rows are handled the same way: one call keyed by the job number, result
                // not read, no attachments.
                MiddleMan.DeleteRecords(transaction, strQ);

                Application.DoEvents();
                //----------------
                // END Completed Job
                //----------------
                // BEGIN Unit Comp
                //-------------------
                strQ = "Select recnum from untcmp where recnum = " + JobNbr.ToString();
                // untcmp rows keyed by the job number are removed in one call.
                MiddleMan.DeleteRecords(transaction, strQ);

                Application.DoEvents();
                //---------------
                // END Unit Comp
                //--------------
                // BEGIN Material Posting
                //------------
                strQ = "Select recnum from timmat where recnum = " + JobNbr.ToString();
                // timmat rows keyed by the job number are removed. This is the last of the
                // single-call sections before the document tables.
                MiddleMan.DeleteRecords(transaction, strQ);

                Application.DoEvents();
                //--------------
                // END Material Posting
                //--------------
                // BEGIN Request For Proposal
                //---------------------------
                strQ = "Select recnum from reqprp where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads reqprp rows by jobnum, selecting recnum directly instead of through strF.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_ReqPropDel += 1;
                        _ReqPropDel = true;
                        arrRecs[count_ReqPropDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_ReqPropDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // Once a request-for-proposal row is deleted, its routin rows and
                        // attachments are removed under the same record number. Neither of those
                        // two steps is reached when the delete fails.
                        if (MiddleMan.DeleteRecord(transaction, "reqprp", arrRecs[i], "recnum") == true)
                        {
                            // Matches routin rows by rourec and by an upper-cased routbl compared
                            // with the literal, trailing space included. A stored tag in any
                            // letter case matches, but its length must equal the literal's.
                            strQ = "Select recnum from routin where rourec = " + MBString.Str_Num_Val(arrRecs[i]).ToString() + " and UCase$(routin.routbl) = 'REQPRP '";
                            // The routin cleanup result is not checked, so a failure there does
                            // not stop the removal.
                            MiddleMan.DeleteRecords(transaction, strQ);

                            AttachmentsManager.DeleteAttachments(transaction, "reqprp", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting request for proposal information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //-------------------------
                // END Request For Proposal
                //-------------------------
                // BEGIN Request For Information
                //-------------------------------
                strQ = "Select recnum from reqinf where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads reqinf rows by jobnum.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_ReqInfDel += 1;
                        _ReqInfDel = true;
                        arrRecs[count_ReqInfDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_ReqInfDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // Same three steps as the proposal requests: delete the row, delete its
                        // routin rows, then clear its attachments.
                        if (MiddleMan.DeleteRecord(transaction, "reqinf", arrRecs[i], "recnum") == true)
                        {
                            // The routin match uses this table's own padded upper-case tag with
                            // the deleted row's record number.
                            strQ = "Select recnum from routin where rourec = " + MBString.Str_Num_Val(arrRecs[i]).ToString() + " and UCase$(routin.routbl) = 'REQINF '";
                            MiddleMan.DeleteRecords(transaction, strQ);

                            AttachmentsManager.DeleteAttachments(transaction, "reqinf", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting request for information information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //-----------------------
                // END Request For Information
                //-----------------------
                // BEGIN Transmittal
                //------------------
                strQ = "Select recnum from trnmtl where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads trnmtl rows by jobnum.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_TrnMtlDel += 1;
                        _TrnMtlDel = true;
                        arrRecs[count_TrnMtlDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_TrnMtlDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        if (MiddleMan.DeleteRecord(transaction, "trnmtl", arrRecs[i], "recnum") == true)
                        {
                            // Removes the routin rows tied to this transmittal record.
                            strQ = "Select recnum from routin where rourec = " + MBString.Str_Num_Val(arrRecs[i]).ToString() + " and UCase$(routin.routbl) = 'TRNMTL '";
                            MiddleMan.DeleteRecords(transaction, strQ);

                            AttachmentsManager.DeleteAttachments(transaction, "trnmtl", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting transmittal information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //---------------------
                // END Transmittal
                //---------------------
                // BEGIN Submittal
                //----------------
                strQ = "Select recnum from submtl where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads submtl rows by jobnum.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_SubMtlDel += 1;
                        _SubMtlDel = true;
                        arrRecs[count_SubMtlDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_SubMtlDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        if (MiddleMan.DeleteRecord(transaction, "submtl", arrRecs[i], "recnum") == true)
                        {
                            // Removes the routin rows tied to this submittal record, using the
                            // SUBMTL tag.
                            strQ = "Select recnum from routin where rourec = " + MBString.Str_Num_Val(arrRecs[i]).ToString() + " and UCase$(routin.routbl) = 'SUBMTL '";
                            MiddleMan.DeleteRecords(transaction, strQ);

                            AttachmentsManager.DeleteAttachments(transaction, "submtl", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting submittal information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }

                //---------------
                //  END Submittal
                //---------------
                // BEGIN Plan Record
                //------------------
                strQ = "Select recnum from plnrcd where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads plnrcd rows by jobnum.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_PlanRecDel += 1;
                        _PlanRecDel = true;
                        arrRecs[count_PlanRecDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_PlanRecDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // Plan records have no routin cleanup; only the row and its attachments
                        // are removed.
                        if (MiddleMan.DeleteRecord(transaction, "plnrcd", arrRecs[i], "recnum") == true)
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "plnrcd", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting plan record information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //---------------
                //  END Plan Record
                //---------------
                // BEGIN Field Report
                //--------------------
                strQ = "Select recnum from fldrpt where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads fldrpt rows by jobnum.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_FldRptDel += 1;
                        _FldRptDel = true;
                        arrRecs[count_FldRptDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_FldRptDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // Field reports, like plan records, are deleted without any routin step.
                        if (MiddleMan.DeleteRecord(transaction, "fldrpt", arrRecs[i], "recnum") == true)
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "fldrpt", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting field report information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //-------------------
                // END Field Report
                //------------------
                // BEGIN Punch List
                //-----------------
                strQ = "Select recnum from pchlst where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads pchlst rows by jobnum.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_PunLstDel += 1;
                        _PunLstDel = true;
                        arrRecs[count_PunLstDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_PunLstDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        if (MiddleMan.DeleteRecord(transaction, "pchlst", arrRecs[i], "recnum") == true)
                        {
                            // Removes the punch list record's routin rows under the PCHLST tag.
                            strQ = "Select recnum from routin where rourec = " + MBString.Str_Num_Val(arrRecs[i]).ToString() + " and UCase$(routin.routbl) = 'PCHLST '";
                            MiddleMan.DeleteRecords(transaction, strQ);

                            AttachmentsManager.DeleteAttachments(transaction, "pchlst", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting punch list information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //---------------
                // END Punch List
                //-------------
                // BEGIN Correspondence
                //---------------------
                strQ = "Select recnum from coresp where jobnum = " + JobNbr.ToString();

                x = new string[1 + 1];
                arrRecs = null;

                // Reads coresp rows by jobnum.
                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_CorespDel += 1;
                        _CorespDel = true;
                        arrRecs[count_CorespDel] = x[1];
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_CorespDel == true)
                {
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        if (MiddleMan.DeleteRecord(transaction, "coresp", arrRecs[i], "recnum") == true)
                        {
                            // Removes the correspondence record's routin rows under the CORESP
                            // tag.
                            strQ = "Select recnum from routin where rourec = " + MBString.Str_Num_Val(arrRecs[i]).ToString() + " and UCase$(routin.routbl) = 'CORESP '";
                            MiddleMan.DeleteRecords(transaction, strQ);

                            AttachmentsManager.DeleteAttachments(transaction, "coresp", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting correspondence information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //-----------------------
                // END Correspondence
                //-------------------
                // BEGIN Inventory Allocation
                //---------------------------
                strQ = "Select recnum,status from invalc where jobnum = " + JobNbr.ToString();
                // Two columns are read here, recnum at index 1 and status at index 2. As in the
                // other sections, the array is replaced for each row.
                x = new string[2 + 1];
                arrRecs = null;
                // Collects the record numbers of allocations whose status reads as 3, so they can
                // be passed to Rev_Hld before any allocation is deleted.
                List<decimal> rn = new List<decimal>();

                rdSelect = MiddleMan.ReadData(transaction, strQ);
                fldReadD = rdSelect.GetFieldData();

                Application.DoEvents();

                if (fldReadD.Count > 0)
                {
                    arrRecs = new string[fldReadD.Count + 1];
                    foreach (string values in fldReadD)
                    {
                        x = MBString.ConvertToStringArray(values);
                        count_BInvDel += 1;
                        _BInvDel = true;
                        arrRecs[count_BInvDel] = x[1];
                        // For example, a row with recnum 57 and status 3 adds 57 to rn, while a
                        // row with status 2 is only deleted. Every row still goes into arrRecs
                        // whatever its status.
                        if (MBString.Str_Num_Val(x[2]) == 3)
                        {
                            rn.Add(MBString.Str_Num_Val(x[1]));
                        }
                    } /* end of foreach */
                } /* end of fldRead.EOF */
                if (_BInvDel == true)
                {
                    // All Rev_Hld calls run before the first invalc delete, so each status-3
                    // allocation still exists when Rev_Hld is called for it. Their results are not
                    // checked.
                    foreach (decimal RecNum in rn)
                    {
                        InventoryProcessor.Rev_Hld(transaction, RecNum);
                    }
                    // Deletes every allocation for the job, status 3 or not, and stops at the
                    // first failure.
                    for (int i = 1; i <= arrRecs.GetUpperBound(0); i++)
                    {
                        // Each allocation's attachments are cleared only after its row is removed.
                        if (MiddleMan.DeleteRecord(transaction, "invalc", arrRecs[i], "recnum") == true)
                        {
                            AttachmentsManager.DeleteAttachments(transaction, "invalc", MBString.Str_Num_Val(arrRecs[i]));
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Job removal failed while deleting inventory allocation information.");
                            return false;
                        } /* end of if StatusOutcome */
                        Application.DoEvents();
                    }
                }
                //-------------------------
                // END Inventory Allocation
                //--------------------
                // BEGIN Vendor Certificate
                //--------------------
                strQ = "Select recnum from vndcrt where jobnum = " + JobNbr.ToString();
                // vndcrt rows for the job are removed in one call whose result is not read.
                MiddleMan.DeleteRecords(transaction, strQ);

                Application.DoEvents();
                //--------------
                // END Vendor Certificate
                //--------------
                // BEGiN Actual Recievable
                //------------------
                if (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "actrec", "pstwip", JobNbr.ToString(), "recnum")) == 1)
                {
                    // BEGIN Delete WIP Subaccounts
                    //----------
                    string strSubaccts = GL.Get_WIP_Accounts_Posting_Job_Subaccounts(transaction);
                    // Reached only when actrec's pstwip field for this job reads as 1; any other
                    // value skips the WIP checks. The loop depends on Str_Nxt_Str shortening
                    // strSubaccts through ref and stops once the list is empty. An empty list from
                    // GL skips the loop entirely.
                    while (strSubaccts.Length > 0)
                    {
                        // Takes the next tab-separated subaccount off the front of the list.
                        string strWIPSubAcct = MBString.Str_Nxt_Str(1, ref strSubaccts, "\t");

                        // Is there a WIP subaccount with a balance for this Job?
                        if (GL.WIP_Subaccount_Has_Balance(transaction, JobNbr, strWIPSubAcct))
                        {
                            // A subaccount with a balance stops the whole removal before its
                            // lgrsub row is touched. Subaccounts handled in earlier passes of the
                            // loop are already deleted.
                            MBMessageBox.mbMsgBox("Job removal failed while deleting WIP subaccounts.");
                            return false;
                        }

                        // Does the WIP subaccount have any activity?

                        if (GL.WIP_Subaccount_Has_Activity(transaction, JobNbr, strWIPSubAcct))
                        {
                            // Any posted activity also blocks the removal, even when the balance
                            // is zero. This check runs only after the balance check has passed.
                            MBMessageBox.mbMsgBox("Job removal failed while deleting WIP subaccounts.");
                            return false;
                        }
                        // If we get to here then we found a WIP subaccount with no balance and no transactions that
                        //  Have been posted...
                        Dictionary<string, string> PK = new Dictionary<string, string>();

                        // lgrsub rows use a two-part key: the job number as recnum plus the
                        // subaccount as ctract. Both parts are needed to hit the single row for
                        // this pair.
                        PK.Add("recnum", JobNbr.ToString());
                        PK.Add("ctract", strWIPSubAcct);

                        // The result of this delete is not checked, so the loop goes on to the
                        // next subaccount either way.
                        MiddleMan.DeleteRecord(transaction, "lgrsub", PK);
                        Application.DoEvents();
                    }
                    //-------
                    // END DeleteWIP Subaccounts
                    //-------
                }
                // The job's own actrec row is deleted last, after every dependent table has been
                // cleared. This step runs whether or not the WIP block ran.
                if (MiddleMan.DeleteRecord(transaction, "actrec", JobNbr.ToString(), "recnum") == true)
                {
                    // Job-level attachments are keyed by the job number, matching actrec's recnum.
                    AttachmentsManager.DeleteAttachments(transaction, "actrec", JobNbr);
                }
                else
                {
                    // This is the final checked delete. If it fails, all dependent rows are
                    // already deleted inside the transaction while the job row itself remains.
                    MBMessageBox.mbMsgBox("Job removal failed while deleting job information.");
                    return false;
                } /* end of if StatusOutcome */
                Application.DoEvents();
                //-----------------------
                // END Actual Recievable
                //-----------------------
            }
            catch (NorveTor.SQL.Exceptions.SQLException ex)
            {
                // The SQL exception is logged and the method goes on to return false. No message
                // box is shown on this path, unlike the other failures.
                Sage.Diagnostics.Log.Exception(ex);
                _DelIt = false;
            }
            // True when every section finished, false when the catch ran. All the other failures
            // have already returned false earlier.
            return _DelIt;
        }
    }
}
