/*
 * Exports the open job's unitary proposal to a tab-delimited text file and imports such files
 * back, either as a full proposal written to the database or as grid rows shown in the form's
 * grid. An exported file holds a header (a lock flag, a cost total and notes, each closed by a
 * marker line), then one block per phase with a "Phase#" line and its item rows, then one line per
 * UDF value. Import reads the header with ReadHeaderData and then the phase blocks with ReadGrids,
 * builds the phase and bid-item maps kept in the fields importPhases and importBidItems, and loads
 * the job's current maps into jobPhases and jobBidItems. It then asks the user to confirm any
 * renames, and in one transaction updates or inserts phases and bid items and, for a full import,
 * saves the proposal. Those four fields must be filled before ManagePhaseAndBidItemModifications
 * or MessageUserAboutPhaseBidItemChanges runs.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using PelraRo.Licensing.Interfaces;
using Sage.Diagnostics;
using NorveTor.Common.Globalization;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.AuditTrails.BusinessLogic;
using ZalriRix.AuditTrails.Database.DBO;
using ZalriRix.AuditTrails.DomainObjects;
using ZalriRix.AuditTrails.Interfaces;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.DataPortal.Criteria;
using ZalriRix.BusinessLogic.DataPortal.Exceptions;
using static ZalriRix.MasterBuilder.GlobalConstants;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.SageID;
using ZalriRix.SageUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.UserPersistence;

#endregion

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_10 : VbxForm
    {
        #region Functions

        /// <summary>
        /// Writes the saved proposal lines of the job in Text1[0] to a chosen file, grouped by
        /// phase in the order the query returns them, so that ReadHeaderData and ReadGrids can
        /// later parse it.
        /// </summary>
        public void Mnu_ExportProposal_Click(Object eventSender, EventArgs eventArgs)
        {
            // The menu item's Tag carries the security action key; when FormManager reports it
            // restricted the export stops before anything is read or written.
            if (((ToolStripMenuItem)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                {
                    return;
                }
            }

            StringBuilder recLine = new StringBuilder();
            recLine.Append("");

            string itemName = "", phaseName = "";
            decimal itemNumber, phaseNumber = 0, recNumber;
            string Query = "", Fld_Nme = "";

            try
            {
                using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The file is built from the database rows, not from the grid, so unsaved
                    // edits would be left out of it; the user must save first.
                    if (IsRecordChanged() != 0)
                    {
                        MBMessageBox.mbMsgBox("Changes need to be saved in order to " +
                            "export a unitary proposal with phases!");
                        return;
                    }

                    recNumber = Text1[0].Text.Str_Num_Val();
                    if (recNumber == 0)
                    {
                        MBMessageBox.mbMsgBox("A valid job# is required to " +
                            "export a unitary proposal with phases!");
                        return;
                    }

                    string tstFlName = FileIO.Fil_Fle_Nme_SaveFileDialog("*.Unit_Proposal", 
                        " Unitary Proposal (*.Unit_Proposal)|*.Unit_Proposal", PathHelper.CompanyDataFolderUNC,
                        "Export Unitary Proposal File ", "*.Unit_Proposal");

                    // Lets the form repaint after the dialog closes before the long export starts.
                    Application.DoEvents();
                    // An empty name means the dialog was cancelled and nothing is written.
                    if (tstFlName.Length > 0)
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        if (tstFlName.ToUpper().Substring(tstFlName.ToUpper().Length - 
                            Math.Min(tstFlName.ToUpper().Length, 14)) != "*.UNIT_PROPOSAL")
                        {
                            // Replaces whatever follows the last dot with UNIT_PROPOSAL, or adds
                            // ".UNIT_PROPOSAL" when the name has no dot; for example "job12.txt"
                            // becomes "job12.UNIT_PROPOSAL".
                            if (tstFlName.IndexOf('.') >= 0)
                            {
                                tstFlName = tstFlName.Substring(0, 
                                    Math.Min(tstFlName.Length, tstFlName.LastIndexOf('.') + 1)) + "UNIT_PROPOSAL";
                            }
                            else
                            {
                                tstFlName += ".UNIT_PROPOSAL";
                            }
                        }

                        var w = new GenWriter(tstFlName);
                        
                        // First of three header lines that ReadHeaderData reads and passes over
                        // before its loop; only the third, the lock flag, is kept.
                        w.WriteLine("True");

                        // ConvertToStringArray is indexed from 1 here: txt[1] is phsnum, txt[2] is
                        // biditm and txt[3] to txt[10] are itmcde to ntetxt, which the row loop
                        // below relies on.
                        Fld_Nme = "phsnum,biditm,itmcde,dscrpt,untdsc,numunt,cstunt,ttlcst,usrdf1,ntetxt";
                        // Sorting by phase and then bid item keeps each phase's rows together,
                        // which the grouping loop needs to write exactly one "Phase#" line per
                        // phase.
                        Query = "Select " + Fld_Nme + " From unprln Where RecNum = " + recNumber + " order by unprln.phsnum, unprln.biditm";

                        string[] txt = new string[3 + 8];
                        var rowData = MiddleMan_Extensions.ReadData(cn, Query);
                        var rows = rowData.GetFieldData();

                        // Second header line: "True" when the phase combo lists more than one
                        // entry, otherwise "False".
                        if (cmbPhase.Items.Count > 1)
                        {
                            // Indicate it contains phases
                            w.WriteLine("True");
                        }
                        else
                        {
                            w.WriteLine("False");
                        }

                        // Third header line, the edit-lock flag; ReadHeaderData assigns it to
                        // lockEdit when it reaches the "@*EndLock*@" marker that follows.
                        if (Check1[1].CheckState == CheckState.Checked)
                        {
                            w.WriteLine("1");
                        }
                        else
                        {
                            w.WriteLine("0");
                        }
                        w.WriteLine("@*EndLock*@");
                        
                        // Cost Total Mark
                        if (Text1[2].Text.Length > 0)
                        {
                            w.WriteLine(Text1[2].Text);
                        }

                        // The cost total line is optional, so the marker always follows; on import
                        // the total is taken only when the line before the marker is not
                        // "@*EndLock*@".
                        w.WriteLine("@*EndCstTtl*@");

                        // Notes Mark
                        if (Text1[33].Text.Length > 0)
                        {
                            w.WriteLine(Text1[33].Text);
                        }
                        // Notes may span several lines; every line between "@*EndCstTtl*@" and
                        // "@*EndNote*@" is read back as notes and joined with CRLF.
                        w.WriteLine("@*EndNote*@");

                        // ndx is advanced only by the inner loop, so the outer loop starts a new
                        // phase block each time the inner loop stops at a row whose phase differs.
                        int ndx = 0;
                        while (ndx < rows.Count)
                        {
                            txt = rows[ndx].ConvertToStringArray();
                            phaseNumber = txt[1].Str_Num_Val();

                            var crit = new Dictionary<string, string>();
                            crit.Add("phsnum", phaseNumber.ToString());
                            crit.Add("recnum", recNumber.ToString());
                            // Looks up the phase name in jobphs by phase number and job; the
                            // result forms a "Phase#<tab>number<tab>name" line that ReadGrids
                            // turns into a new grid.
                            phaseName = MiddleMan.GetField(cn, "jobphs", "phsnme", crit);
                            w.WriteLine ("Phase#" + '\t' + phaseNumber.ToString() + '\t' + phaseName);

                            // Process every line in the phase
                            decimal phaseKey = phaseNumber;
                            // Consumes rows while they stay in the same phase; after the last row
                            // phaseNumber is set to -1, which no real phase has, so both loops
                            // end.
                            while (phaseKey == phaseNumber)
                            {
                                itemNumber = txt[2].Str_Num_Val();
                                
                                crit = new Dictionary<string, string>();
                                crit.Add("itmnum", itemNumber.ToString());
                                crit.Add("recnum", recNumber.ToString());
                                itemName = MiddleMan.GetField(cn, "biditm", "itmnme", crit);

                                // Each row becomes "number - name" followed by the eight data
                                // columns, each ending in a tab; for example item 5 named Footing
                                // gives "5 - Footing<tab>…<tab>", which splits into ten fields on
                                // import.
                                recLine = new StringBuilder(itemNumber.ToString().Trim() + " - " 
                                    + itemName + '\t');

                                for (int ndx2 = 3; ndx2 <= 10; ndx2++)
                                {
                                    recLine.Append(txt[ndx2].Trim() + '\t');
                                }
                                w.WriteLine(recLine.ToString());
                               
                                ndx++;
                                if (ndx < rows.Count)
                                {
                                    txt = rows[ndx].ConvertToStringArray();
                                    phaseNumber = txt[1].Str_Num_Val();
                                }
                                else
                                {
                                    phaseNumber = -1;
                                }
                               
                            }

                        }

                        // UDF values go after all phase blocks as
                        // "@*UDF*@<tab>Table.Field<tab>value"; ReadGrids matches them back to the
                        // form's UDF objects by TableDotField.
                        foreach (UDFObject udfObj in _udfMan.UDFData)
                        {
                            w.WriteLine("@*UDF*@" + '\t' + 
                                udfObj.TableDotField + '\t' + udfObj.Value);
                        }

                        w.Dispose();
                        Cursor.Current = Cursors.Default;
                        MBMessageBox.mbMsgBox("Unitary proposal file export complete!");
                    }
                }
            }
            catch (Exception E)
            {
                // Any failure while querying or writing is logged and reported to the user, and
                // the wait cursor is reset.
                Log.Exception(E);
                MBMessageBox.mbMsgBox("Unable to export proposal. Error information: "
                    + E.Message);
                Cursor.Current = Cursors.Default;
            }
        }
        
        public void mnu_Help_Click(Object eventSender, EventArgs eventArgs)
        {
        }
        
        /// <summary>
        /// Imports a grid template file: no header is read, the phases and bid items it names are
        /// still merged into the job, and only its first grid is shown in Grid1 without saving a
        /// proposal.
        /// </summary>
        public void Mnu_ImpGridFile_Click(Object eventSender, EventArgs eventArgs)
        {
            if (((ToolStripMenuItem)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                {
                    return;
                }
            }

            // Stops when there is no job number or the user declines to overwrite rows already in
            // the grid.
            if (!IsValidToImport())
            {
                return;
            }

            string tstFlName = FileIO.Fil_Fle_Nme_OpenFileDialog("*.Unit_Proposal_Grid",
                       " Unitary Proposal Grid (*.Unit_Proposal_Grid)|*.Unit_Proposal_Grid", 
                       PathHelper.CompanyDataFolderUNC,
                       "Import Template Unitary Proposal Grid File ", "");
            Application.DoEvents();
            if (tstFlName.Length > 0)
            {
                Cursor.Current = Cursors.WaitCursor;

                // ImportData returns false when the user declines the rename prompt or a SQL error
                // occurs, and no completion message is shown then.
                if (ImportData(tstFlName, true))
                {
                    MBMessageBox.mbMsgBox("Grid template import complete.");
                    FormManager.Frm_Set_Fcs(Grid1);
                }
                Cursor.Current = Cursors.Default;

            }
        }

        
        /// <summary>
        /// Imports a full unitary proposal file: header values, phases, bid items, proposal lines
        /// and UDF values are saved in one transaction and the job is then recalled.
        /// </summary>
        public void Mnu_ImpProposal_Click(Object eventSender, EventArgs eventArgs)
        {
            if (((ToolStripMenuItem)eventSender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                {
                    return;
                }
            }

            if (!IsValidToImport())
            {
                return;
            }

            string tstFlName = FileIO.Fil_Fle_Nme_OpenFileDialog("*.Unit_Proposal",
                       " Unitary Proposal (*.Unit_Proposal)|*.Unit_Proposal", PathHelper.CompanyDataFolderUNC,
                       "Import Unitary Proposal File ", "");
            Application.DoEvents();
            if (tstFlName.Length > 0)
            {
                Cursor.Current = Cursors.WaitCursor;

                if (ImportData(tstFlName, false))
                {
                    MBMessageBox.mbMsgBox("Unitary Proposal file has been imported and saved..");
                    FormManager.Frm_Set_Fcs(Grid1);
                }
                Cursor.Current = Cursors.Default;
                
            }
        }

        /// <summary>
        /// Returns true only when Text1[0] holds a nonzero job number and the grid is empty or the
        /// user answers Yes to overwriting it.
        /// </summary>
        private bool IsValidToImport()
        {
            //Validate job number is not zero and grid is empty
            if (Text1[0].Text.Str_Num_Val() == 0)
            {
                MBMessageBox.mbMsgBox("A job# is required to import template files.");
                return false;
            }
            if (GridManager.Fnd_Lst(Grid1) > 0)
            {
                // Code 36 with mbYes requests a Yes/No question prompt; any answer other than Yes
                // cancels the import.
                if (MBMessageBox.mbMsgBox("Reminder: Importing a template will overwrite the existing grid.\r\n\r\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Parses the file, gathers the import and job maps, asks the user to confirm renames, then
        /// writes phases, bid items and (when isGridOnly is false) the proposal in one transaction;
        /// returns true only when that transaction commits.
        /// </summary>
        private bool ImportData(string importFile, bool isGridOnly)
        {
            //Read headers (if it's not grid data only)
            //Send to have grid content parsed
            UnitaryProposalImport importData;
            bool EditNotSaved = false;
            using (GenReader r = new GenReader(importFile))
            {
                string editLockVal = string.Empty, notesVal = string.Empty, totalVal = string.Empty;

                // Grid files have no header, so the import object is created without lock, total
                // or notes values, and ReadGrids starts at the first line of the file.
                if (isGridOnly)
                {
                    importData = new UnitaryProposalImport();
                }
                else
                {
                    // Leaves the reader just after "@*EndNote*@" so ReadGrids starts at the first
                    // phase line.
                    ReadHeaderData(r, out editLockVal, out totalVal,
                        out notesVal);
                    importData = new UnitaryProposalImport(editLockVal, totalVal, notesVal);
                }
                ReadGrids(r, ref importData);
            }

            //Get key data to determine process.  I.E., new job, existing job just new bid items or phases, etc.
            string parent = Text1[0].Text.Str_Num_Val().ToString();
            importPhases = GetImportPhases(importData);
            importBidItems = GetImportBidItems(importData);

            
     using (Connection myCn = DatabaseConnection.singleton.Database.CreateConnection())
                {
           try
           {
               using (Transaction T1 = myCn.BeginNoopTransaction("", false))
               {
                   // Loads the job's existing phases and bid items keyed by number; they decide
                   // whether each imported entry is updated or inserted.
                   jobPhases = GetJobData(T1, "Select phsnum, phsnme from jobphs where recnum = " + parent);
                   jobBidItems = GetJobData(T1, "Select itmnum, itmnme from biditm where recnum = " + parent);
                   T1.Commit();
               }
           }
           catch (SQLException Ex)
           {
               Log.Exception(Ex);
               MessageStrings.ShowSQLErrorMessage(Ex.Message);
           }
                }

            // A single existing entry does not trigger the prompt; with more than one, the user
            // sees renames and kept entries and can cancel.
            if ((jobPhases.Count > 1) || (jobBidItems.Count > 1))
            {
                EditNotSaved = MessageUserAboutPhaseBidItemChanges();
            }

            //Insert or update to the phases and bid item values per job
            //First check for existing values, if they do not exist, add. If they do exit,
            //modify those phases or bid items that don't "match".
            if (!EditNotSaved)
            {
                // Phase and bid-item changes and the saved proposal share one transaction, so a
                // SQL error leaves none of them written.
                using (Connection myCn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction T1 = myCn.BeginTransaction())
                        {
                            ManagePhaseAndBidItemModifications(T1, parent);

                            if (!isGridOnly)
                            {
                                SaveImportedProposal(T1, importData, parent);
                            }

                            T1.Commit();
                        }

                        // Don't call Mnu_Recall if the import data is grid only
                        if (isGridOnly)
                        {
                            // Only the first grid from the file is displayed, and nothing is
                            // saved; the rows stay in the form as pending changes.
                            DisplayGridData(myCn, importData.GetGrid(0));
                        }
                        else
                        {
                            // Clearing the job field and change flags lets the recall below reload
                            // the job without an unsaved-changes conflict.
                            Text1[0].Text = "";
                            Changes = 0;
                            _udfMan.Changes = false;
                            // Puts the job first in LstRcd unless it is already the first
                            // tab-separated entry; the appended tab keeps job "12" from matching a
                            // list starting with "123".
                            if (!(LstRcd + "\t").StartsWith(parent + "\t", StringComparison.Ordinal))
                            {
                                LstRcd = parent + "\t" + LstRcd;
                            }
                            // Reloads the just-saved job from the database so the form shows the
                            // imported proposal.
                            Mnu_Recall_Click(Mnu_Recall, null);
                        }
                    }
                    catch (SQLException Ex)
                    {
                        Log.Exception(Ex);
                        MessageStrings.ShowSQLErrorMessage(Ex.Message);
                        return false;
                    }
                }
                return true;

            }
            // Reached only when the user declined the rename prompt; nothing was written.
            return false;

        }

        /// <summary>
        /// Applies importPhases and importBidItems to the job: numbers already in jobPhases or
        /// jobBidItems get their names updated, new numbers are inserted as child rows linked to
        /// the job's actrec id, and number 0 is skipped.
        /// </summary>
        private void ManagePhaseAndBidItemModifications(Transaction transaction, string jobNumber)
        {
            // The actrec _idnum of the job becomes the _idref of every phase and bid item inserted
            // below.
            string actIdRef = MiddleMan.GetField(transaction, "actrec", "_idnum", jobNumber, "recnum");

            //Process through phases
            foreach (KeyValuePair<decimal, string> kvp in importPhases)
            {
                if (kvp.Key > 0)
                {
                    if (jobPhases.ContainsKey(kvp.Key))
                    {
                        var crit = new Dictionary<string, string>();
                        crit.Add("phsnum", kvp.Key.ToString());
                        crit.Add("recnum", jobNumber);

                        // Overwrites the stored phase name with the imported one; for matching
                        // names the value written is unchanged.
                        MiddleMan.IsUpdatedField(transaction, "jobphs", "phsnme", kvp.Value, crit, false);
                    }
                    else
                    {
                        var fields = new List<RecordDataInfo>();
                        fields.Add(new RecordDataInfo("_idref", actIdRef));
                        fields.Add(new RecordDataInfo("recnum", jobNumber));
                        fields.Add(new RecordDataInfo("phsnum", kvp.Key.ToString()));
                        fields.Add(new RecordDataInfo("phsnme", kvp.Value));
                        MiddleMan.AddNewChildRecord(transaction, "jobphs", fields);                        
                    }
                }

            }

            //Process bid items
            foreach (KeyValuePair<decimal, string> kvp2 in importBidItems)
            {
                if (kvp2.Key > 0)
                {
                    if (jobBidItems.ContainsKey(kvp2.Key))
                    {
                        var crit = new Dictionary<string, string>();
                        crit.Add("itmnum", kvp2.Key.ToString());
                        crit.Add("recnum", jobNumber);
                        MiddleMan.IsUpdatedField(transaction, "biditm", "itmnme", kvp2.Value, crit, false);
                    }
                    else
                    {
                        var fields = new List<RecordDataInfo>();
                        fields.Add(new RecordDataInfo("_idref", actIdRef));
                        fields.Add(new RecordDataInfo("recnum", jobNumber));
                        fields.Add(new RecordDataInfo("itmnum", kvp2.Key.ToString()));
                        fields.Add(new RecordDataInfo("itmnme", kvp2.Value));
                        // Bid items created by an import are always given item type "1".
                        fields.Add(new RecordDataInfo("itmtyp", "1"));
                        MiddleMan.AddNewChildRecord(transaction, "biditm", fields);
                    }
                }

            }

        }

        /// <summary>
        /// Reads the header written by the export: skips the first three lines, keeping the third
        /// as the line before the first marker, then takes each value from the line before its
        /// marker and gathers notes until "@*EndNote*@".
        /// </summary>
        private void ReadHeaderData(GenReader rdr, out string lockEdit, out string total,
            out string notes)
        {
            
            string rcd = string.Empty;
            lockEdit = string.Empty;
            total = string.Empty;
            notes = string.Empty;

            // The three reads pass over the "True" line, the phase flag and the lock flag; prevRcd
            // ends holding the lock flag, which "@*EndLock*@" then assigns to lockEdit.
            string prevRcd = rdr.ReadLine();
            prevRcd = rdr.ReadLine();
            prevRcd = rdr.ReadLine();
            
            List<string> noteLines = null;
            // The lock and cost-total markers take the line that came before them. Returning at
            // "@*EndNote*@" leaves the reader positioned at the first phase line for ReadGrids.
            while ((rcd = rdr.ReadLine()) != null)
            {
                // noteLines is null until the cost-total marker is seen, so only lines after it
                // are collected as notes.
                if (noteLines != null && rcd != "@*EndNote*@")
                {
                    noteLines.Add(rcd);
                }
                switch (rcd)
                {
                    case "@*EndLock*@":
                        lockEdit = prevRcd;
                        break;

                    case "@*EndCstTtl*@":
                        // When no total line was written, the line before this marker is
                        // "@*EndLock*@" and total stays empty.
                        if (prevRcd != "@*EndLock*@")
                        {
                            total = prevRcd;
                        }
                        noteLines = new List<string>();
                        break;

                    case "@*EndNote*@":
                        // The lines between the cost-total marker and this marker are the notes.
                        // When no notes line was written, notes stay empty.
                        if (noteLines != null)
                        {
                            notes = string.Join("\r\n", noteLines.ToArray());
                        }
                        return;
                    default: 
                        break;                                           
                }
                prevRcd = rcd;                
            }

        }

        /// <summary>
        /// Splits the rest of the file into grids: each "Phase#" line closes the current grid and
        /// starts a new one, other lines become rows of the current grid, and UDF lines set
        /// matching UDF values on the form.
        /// </summary>
        private void ReadGrids(GenReader rdr, ref UnitaryProposalImport importData)
        {
            string rcd = string.Empty;
            UnitaryProposalGrid currentGrid = new UnitaryProposalGrid();
            bool hasPhase = false;
            while ((rcd = rdr.ReadLine()) != null)
            {
                if (rcd.StartsWith("@*UDF*@"))
                {
                    // The call is given rcd by reference; after it returns, the text left in rcd
                    // is assigned as the UDF value to the object whose TableDotField matches the
                    // name it returned.
                    string fieldName = MBString.Str_Nxt_Str(2, ref rcd, "\t");
                    foreach (UDFObject udfObj in _udfMan.UDFData)
                    {
                        if (udfObj.TableDotField == fieldName)
                        {
                            udfObj.Value = rcd;
                            break;
                        }
                    }
                }
                else if (rcd.StartsWith("Phase#"))
                {
                    // The first grid, created before any "Phase#" line, is added only when a phase
                    // was already seen or it has a phase name, so an empty leading grid is not
                    // kept.
                    if (hasPhase || !(string.IsNullOrEmpty(currentGrid.PhaseName)))
                    {
                        importData.Add(currentGrid);
                    }
                    // phaseInformation keeps the leading tab, for example "<tab>3<tab>Sitework";
                    // phase 0 is named "None" and any other phase takes the text after the last
                    // tab.
                    string phaseInformation = rcd.Substring(rcd.IndexOf('\t'));
                    decimal phaseNumber = phaseInformation.Str_Num_Val();
                    string phaseName = string.Empty;
                    if (phaseInformation.Str_Num_Val() == 0)
                    {
                        phaseName = "None";
                    }
                    else
                    {
                        phaseName = phaseInformation.Substring(phaseInformation.LastIndexOf('\t') + 1);
                    }
                    currentGrid = new UnitaryProposalGrid();
                    currentGrid.SetPhase(phaseNumber, phaseName);
                    hasPhase = true;
               }
                else if (!rcd.StartsWith("\t"))
                {
                    currentGrid.Add(rcd);
                }

            }
            // The last grid is added unconditionally because no further "Phase#" line closes it.
            importData.Add(currentGrid);
        }

        /// <summary>
        /// Returns the Phases contained within the import data
        /// </summary>
        /// <param name="importData"></param>
        /// <returns></returns>
        private Dictionary<decimal, string> GetImportPhases(UnitaryProposalImport importData)
        {
            // Keys are phase numbers; when two grids share a number, the first grid's name is
            // kept.
            var phases = new Dictionary<decimal, string>();
            for (int i = 0; i < importData.GridCount; i++)
            {
                UnitaryProposalGrid grid = importData.GetGrid(i);
                if (!(phases.ContainsKey(grid.PhaseNumber)))
                {
                    phases.Add(grid.PhaseNumber, grid.PhaseName);
                }
            }
            return phases;
        }

        /// <summary>
        /// Returns a dictionary with bid item numbers and names contained in the proposal import, 
        /// does not handle duplicates so subsequent rows w/ the same key will be ignored
        /// </summary>
        /// <param name="importData"></param>
        /// <returns></returns>
        private Dictionary<decimal, string> GetImportBidItems(UnitaryProposalImport importData)
        {
            decimal itemNumber = 0;
            string itemName = string.Empty;

            var bidItems = new Dictionary<decimal, string>();
            for (int i = 0; i < importData.GridCount; i++)
            {
                UnitaryProposalGrid grid = importData.GetGrid(i);
                List<string> rows = grid.GetRows();
                for (int j = 0; j < rows.Count; j++)
                {
                    // Each row's first column gives the key; keys already present keep the first
                    // name seen, and rows whose number parses to 0 still yield key 0, which later
                    // steps skip.
                    ParseNumberAndName(rows[j], out itemNumber, out itemName);
                    if (!(bidItems.ContainsKey(itemNumber)))
                    {
                        bidItems.Add(itemNumber, itemName);
                    }
                }
            }
            return bidItems;
        }
        
        /// <summary>
        /// Runs a two-column query and maps column 1 parsed as a number to column 2; Dictionary.Add
        /// throws on a repeated key, so the query must return unique numbers.
        /// </summary>
        private Dictionary<decimal, string> GetJobData(Transaction transaction, string query)
        {
            var jobData = new Dictionary<decimal, string>();
            string[] txt = new string[0 + 3];
            RowData rowData = MiddleMan.ReadData(transaction, query);
            var rows = rowData.GetFieldData();
            foreach (string row in rows)
            {
                txt = row.ConvertToStringArray();
                jobData.Add(txt[1].Str_Num_Val(), txt[2]); //rowId is unique.
            }
            return jobData;
        }

        /// <summary>
        /// Builds one message from the phase and bid-item checks and shows it with Yes/No; returns
        /// true (do not save) when the user answers anything but Yes, and false when there was
        /// nothing to report.
        /// </summary>
        private bool MessageUserAboutPhaseBidItemChanges()
        {
            bool EditNotSaved = false;
            string message = string.Empty;
            if (jobPhases.Count > 1)
            {
                string messageStart = @"Reminder: This unitary proposal file contains phases.";
                message = messageStart;
                message = AddConflictsAndExisting(message, "Phase", "phases", importPhases, jobPhases);
                // If AddConflictsAndExisting added nothing, the intro alone is not worth showing,
                // so the message is cleared.
                if (message == messageStart)
                {
                    message = string.Empty;
                }
            }
            if (jobBidItems.Count > 1)
            {
                string messageStart = @"Reminder: This unitary proposal file contains bid items.";
                if (string.IsNullOrEmpty(message))
                {
                    message = messageStart;
                }
                else
                {
                    // When a phase message already exists, its intro is widened to mention bid
                    // items, so the bid-item intro is not added a second time.
                    message = message.Replace("contains phases.", "contains phases and bid items.");

                }

                message = AddConflictsAndExisting(message, "Bid Item", "bid items",
                    importBidItems, jobBidItems);
                // This equality holds only when the phase part was empty and no bid-item details
                // were added, so a message already holding phase details is kept.
                if (message == messageStart)
                {
                    message = string.Empty;
                }
            }
            if (!(string.IsNullOrEmpty(message)))
            {
                using (var messageBox = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                {
                    messageBox.SetHelpSystem = ZalriRix.HelpViewer.HelpSystem.RalviZo;
                    messageBox.SetHelpEdition = AppInit.GateKeeper.GetProductEdition();
                    DialogResult messageResult = messageBox.Show(message, (ScrollableMessage.MsgBoxIcon)MessageBoxIcon.Exclamation, (ScrollableMessage.MsgBoxButtons.YesNo), (ScrollableMessage.MsgBoxDefaultButton)MessageBoxDefaultButton.Button1,true);
                    if (messageResult != DialogResult.Yes)
                    {
                        EditNotSaved = true;
                    }
                }
            }
            return EditNotSaved;

        }

        /// <summary>
        /// Appends two lists to msg: imported entries whose names differ from the job's, which will
        /// be renamed, and nonzero job entries missing from the import, which stay on the job. For
        /// example, imported {1: Site} against job {1: Sitework, 2: Roof} adds "Phase# 1 will be
        /// renamed from Sitework to Site" and "Phase# 2 - Roof". New numbers not on the job are not
        /// listed.
        /// </summary>
        private string AddConflictsAndExisting(string msg, string type, string types, 
            Dictionary<decimal, string> imported, Dictionary<decimal, string> onJob)
        {
            string currentName = string.Empty;
            bool titleMessage = false;
            foreach (KeyValuePair<decimal, string> kvp in imported)
            {
                if (AddThis(kvp.Key, kvp.Value, onJob))
                {
                    if (!titleMessage)
                    {
                        msg = msg + "\r\n\r\nThe following existing " + types + 
                            " will be renamed with the names from the unitary proposal file:\r\n";
                        titleMessage = true;
                    }
                    onJob.TryGetValue(kvp.Key, out currentName);
                    msg += string.Format("{0}# {1} will be renamed from {2} to {3}\r\n", type, kvp.Key.ToString(), currentName, kvp.Value);
                }
            }

            // The flag is reset so the second list gets its own heading the first time a kept
            // entry is found.
            titleMessage = false;
            foreach (KeyValuePair<decimal, string> kvp in onJob)
            {
                if (kvp.Key > 0 && !imported.ContainsKey(kvp.Key))
                {
                    if (!titleMessage)
                    {
                        msg = msg + "\r\nThe following " + types + 
                            " are not in this unitary proposal file and will remain as part of this job:\r\n";
                        titleMessage = true;
                    }
                    onJob.TryGetValue(kvp.Key, out currentName);
                    msg += string.Format("{0}# {1} - {2}\r\n", type, kvp.Key.ToString(), currentName);
                    
                }
            }

            return msg;
        }

        /// <summary>
        /// Evaluates if the key/value contained in the imported data should be imported to the 
        /// database because it does not exist or it needs to be renamed
        /// </summary>
        /// <param name="key"></param>
        /// <param name="name"></param>
        /// <param name="onJob"></param>
        /// <returns></returns>
        private bool AddThis(decimal key, string name, Dictionary<decimal, string> onJob)
        {
            // Phases/Bid Items #000 should be ignored, because they were not saved
            if (key == 0)
            {
                return false;
            }

            // True only when the number already exists on the job with a different name; numbers
            // not on the job return false because they are inserted, not renamed.
            bool showMessage = false;
            if (onJob.ContainsKey(key))
            {
                string value;
                onJob.TryGetValue(key, out value);
                showMessage = (name != value);
            }

            return showMessage;
        }

        /// <summary>
        /// Splits a row's first tab field into the item number and name; for "12 - Footing" the
        /// name is the trimmed text after the first hyphen, "Footing".
        /// </summary>
        private void ParseNumberAndName(string row, out decimal itemNumber, out string itemName)
        {
            string itemNumStr = MBString.Str_Nxt_Stx(ref row, "\t");
            itemNumber = itemNumStr.Str_Num_Val();
            //Row would already be "stripped" of the number
            itemName = itemNumStr.Substring(itemNumStr.IndexOf("-") + 1).Trim();
        }

        /// <summary>
        /// Shows an imported grid without saving: grows Grid1 when it has fewer rows than the
        /// import, writes the rows as CR-separated text from row 1, redraws and recalculates
        /// totals.
        /// </summary>
        private void DisplayGridData(Connection connection, UnitaryProposalGrid importGrid)
        {


            List<string> rows = importGrid.GetRows();
            StringBuilder sb = new StringBuilder();
            if (Grid1.Rows < rows.Count)
            {
                Grid1.Rows = rows.Count + 1;
            }
            for (int i = 0; i < rows.Count; i++)
            {
                // Each row keeps its tab-separated columns; Grd_Put takes rows separated by CR.
                sb.Append(rows[i] + '\r');
            }
            GridManager.Grd_Put(Grid1, 1, rows.Count - 1, 1, Grid1.Cols - 1, sb.ToString());
            Grid1.Row = 1;
            Grid1.Col = 1;
            GridManager.Grd_Ren(Grid1, 1);
            Dsp_Ttl(connection);
            // Marks the form as changed and disables the phase selector so the imported rows are
            // not replaced by switching phase.
            Changes = -1;
            cmbPhase.Enabled = false;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Creates one untprp parent record from the header values, then one unprln line per
        /// imported row with at least nine tab fields, and finally saves the UDF values against the
        /// new record.
        /// </summary>
        private void SaveImportedProposal(Transaction transaction, UnitaryProposalImport importData, string jobNumber)
        {
            string recordId = string.Empty;
            // Line numbers run across all grids in order and are not restarted per phase; skipped
            // rows do not use a number.
            int lineNumber = 1;
            var fields = new List<RecordDataInfo>();
            fields.Add(new RecordDataInfo("recnum", jobNumber));
            fields.Add(new RecordDataInfo("lckedt", importData.EditLock));
            fields.Add(new RecordDataInfo("edtdte", MBDate.CurDte()));
            fields.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
            fields.Add(new RecordDataInfo("ttlcst", importData.Total));
            fields.Add(new RecordDataInfo("ntetxt", importData.Notes));
            MiddleMan.AddNewParentRecord(transaction, "untprp", fields, out recordId);

            for (int i = 0; i < importData.GridCount; i++)
            {

                UnitaryProposalGrid grid = importData.GetGrid(i);
                List<string> rows = grid.GetRows();
                for (int j = 0; j < rows.Count; j++)
                {
                    // The fields list is reused for every row, so it is cleared before each line
                    // record is built.
                    fields.Clear();
                    string[] values = rows[j].Split(char.Parse("\t"));
                    
                    // Exported rows end in a tab and split into ten fields; rows with nine or
                    // fewer fields are skipped without error.
                    if (values.Length > 8)
                    {
                        fields.Add(new RecordDataInfo("_idref", recordId));
                        fields.Add(new RecordDataInfo("recnum", jobNumber));
                        fields.Add(new RecordDataInfo("phsnum", grid.PhaseNumber.ToString()));
                        fields.Add(new RecordDataInfo("linnum", lineNumber.ToString()));
                        // values[0] is the whole "number - name" text from the export, stored as
                        // biditm; values[1] to values[8] map in order to itmcde through ntetxt.
                        fields.Add(new RecordDataInfo("biditm", values[0]));
                        fields.Add(new RecordDataInfo("itmcde", values[1]));
                        fields.Add(new RecordDataInfo("dscrpt", values[2]));
                        fields.Add(new RecordDataInfo("untdsc", values[3]));
                        fields.Add(new RecordDataInfo("numunt", values[4]));
                        fields.Add(new RecordDataInfo("cstunt", values[5]));
                        fields.Add(new RecordDataInfo("ttlcst", values[6]));
                        fields.Add(new RecordDataInfo("usrdf1", values[7]));
                        fields.Add(new RecordDataInfo("ntetxt", values[8]));
                        MiddleMan.AddNewChildRecord(transaction, "unprln", fields);
                        lineNumber++;    
                    }
                    

                }
            }

            //Update UDFs
            _udfMan.UpdateParentRecord(jobNumber.Str_Num_Val());
            _udfMan.Save(transaction, recordId);
        }

        #endregion

        #region Inherited Code


        /// <summary>
        /// Starts a new record through the toolbar's New button handler, then enables the import
        /// menus and resets history state, since field and record history need a saved record.
        /// </summary>
        public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
        {
            //Special form mode
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
            Mnu_Import.Enabled = true;
            Mnu_ImpProposal.Enabled = true;

            headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            //Don't enable until record is saved
            Mnu_ViewRecordHistory.Enabled = false;
            //Don't enable until record is saved
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;

        }

        /// <summary>
        /// Opens the notes editor for Text1[33]; the notes from before the edit are kept so
        /// DisplayImportantNote receives the earlier text.
        /// </summary>
        public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
        {
            string priorNotes = Text1[33].Text;
            // Edit NTE Files
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            // A notes change counts as an unsaved edit, so the phase selector is disabled like
            // other changes.
            if (IsRecordChanged() != 0)
            {
                cmbPhase.Enabled = false;
            }

            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(priorNotes);
            }
            else 
            {
                ImportantNotes.Visible = false; 
            }
            
        }

        #endregion

    }
}
