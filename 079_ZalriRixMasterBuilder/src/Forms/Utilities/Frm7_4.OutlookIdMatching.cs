/*
 * Gives rows in Grid1 that share an email, mobile phone or phone plus extension one
 * VELNENIXOutlookID, and moves data between grid rows and Contact objects. UpdateVELNENIXOutlookID
 * walks the rows that already hold an ID. For each one, FindMatchingRows finds rows that still
 * lack an ID, and those rows receive the ID and a "Sync" mark, with an optional save through
 * SaveMatchingVELNENIXOutlookID. The UpdateGridData methods copy flagged Contact fields back into
 * rows found by line GUID or by ID. The line GUID variants also write the ID to the vndcnt, clncnt
 * or jobcnt table chosen by the row's contact type, unless an ID is already stored there.
 * GetSyncList turns rows marked "Sync" into Contact objects with company and mailing address data
 * from GetCompanyAndMailingAddress, and FindMatchingContactsToAdd applies the same matching keys
 * to those objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UserMessages;

#region OutlookXClosure
namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    internal partial class Frm7_4 : VbxForm
    {
        #region Private Methods

        #region Synchronization
        /// <summary>
        /// This method gets rows that have VELNENIXOutlookID from grid and searches for rows with no VELNENIXOutlookID that match
        /// a contact with an VELNENIXOutlookID. Matching rows receive that VELNENIXOutlookID. Returns false if user cancels in 
        /// the middle of syncing, true if normal operation.  On large grids a progress bar is shown so the user sees
        /// the activity and can cancel the sync.  The cancel button is controlled using _cancelSync.
        /// </summary>
        private bool UpdateVELNENIXOutlookID(bool updateTables)
        {
            // Both row lists come from scanning rows 1 to GridManager.Fnd_Lst(Grid1) upward, so
            // parents and candidates are in grid order.
            List<int> rowsWithVELNENIXOutlookID = GetRowsWithVELNENIXOutlookID();

            // If no row has an ID there is nothing to copy, so the method returns true without
            // touching the progress bar, button or cursor.
            if (rowsWithVELNENIXOutlookID.Count > 0)
            {
                List<int> rowsWithoutVELNENIXOutlookID = GetRowsWithoutVELNENIXOutlookID();

                // The same happens when every contact row already has an ID; this second scan only
                // runs when the first list is non-empty.
                if (rowsWithoutVELNENIXOutlookID.Count > 0)
                {
                    // InitializeProgressBar
                    int largest = rowsWithVELNENIXOutlookID.Count;

                    // parentKount counts parent rows processed and, divided by largest, gives the
                    // progress percentage.
                    int parentKount = 0;
                    int progressValue = 0;
                    string progressText = "Analyzing " + AppInit.GateKeeper.FullProdName + " data...";
                    
                    // Places the status text near the middle of the bar; for a 400 by 20 bar the
                    // point is (105, 5).
                    PointF pointF = new PointF(progressBar1.Width / 2 - 95, progressBar1.Height / 2 - 5);
                    // Only more than 1000 parent rows get the progress bar and cancel button;
                    // smaller runs show the wait cursor, and because btnCancel stays hidden they
                    // cannot be cancelled.
                    if (largest > 1000)
                    {
                        progressBar1.Value = 0;
                        progressBar1.Visible = true;
                        btnCancel.Left = progressBar1.Left - btnCancel.Width - 2;
                        btnCancel.Visible = true;
                        btnCancel.Select();
                    }
                    else
                    {
                        Cursor.Current = Cursors.WaitCursor;
                    }

                    foreach (int row in rowsWithVELNENIXOutlookID)
                    {
                        // this can take a long time on large grids.
                        if (btnCancel.Visible)
                        {
                            // The flag is cleared before asking, so answering No lets the loop go
                            // on and a later click can ask again. Answering Yes returns false and
                            // leaves IDs already copied to the grid, and to the tables when
                            // updateTables is set, in place.
                            if (_cancelSync)
                            {
                                // process has been cancelled... reset and return false
                                _cancelSync = false;
                                if (MBMessageBox.mbMsgBox("Do you want to cancel syncing with Outlook?", MBMessageBox.MB_FLAGS.mbYesNo) == MBMessageBox.MB_RESPONSES.mbYes)
                                {
                                    progressBar1.Visible = false;
                                    progressBar1.Value = 0;
                                    btnCancel.Visible = false;
                                    return false;
                                }
                            }
                        }

                        parentKount++;

                        // The parent row's values are read once and passed to FindMatchingRows as
                        // the keys to match on; its own ID is what every matching row receives.
                        string phoneNumber = Grid1.get_TextMatrix(row, _phoneCol);
                        string phoneExt = Grid1.get_TextMatrix(row, _phoneExtCol);
                        string emailAddress = Grid1.get_TextMatrix(row, _emailCol);
                        string mobilePhone = Grid1.get_TextMatrix(row, _cellPhoneCol);
                        string velnenixOutlookID = Grid1.get_TextMatrix(row, _outlookIDCol);
                        string uniqueContactSync = Grid1.get_TextMatrix(row, _uniqueContactCol);

                        // Only rows still in rowsWithoutVELNENIXOutlookID are candidates, so the
                        // candidate list shrinks as parents are processed.
                        List<int> matchingRows = FindMatchingRows(row, rowsWithoutVELNENIXOutlookID, phoneNumber, phoneExt, emailAddress, mobilePhone, uniqueContactSync);

                        // Each matched row is removed from rowsWithoutVELNENIXOutlookID, so later
                        // parents no longer see it. A row that matches several parents gets the ID
                        // of the first parent in grid order.
                        foreach (int matchRow in matchingRows)
                        {
                            // copy VELNENIXOutlookID to grid
                            Grid1.set_TextMatrix(matchRow, _outlookIDCol, velnenixOutlookID);

                            // The "Sync" mark in the link column is what makes GetSyncList pick
                            // the row up.
                            Grid1.set_TextMatrix(matchRow, _outlookLinkCol, "Sync");

                            // copy VELNENIXOutlookID to low level tables
                            if (updateTables)
                            {
                                // With updateTables false only the grid changes and the tables are
                                // left alone.
                                SaveMatchingVELNENIXOutlookID(matchRow, velnenixOutlookID);
                            }

                            // these rows have been updated with outlookSMBID
                            // remove from list of rows needing processing
                            rowsWithoutVELNENIXOutlookID.Remove(matchRow);
                        }

                        if (progressBar1.Visible)
                        {
                            // Percentage of parents done; for example 375 of 1500 gives 25.
                            progressValue = (int)((parentKount / (double)largest) * 100);
                            // The bar is repainted and DoEvents called only when the whole
                            // percentage changes, so this happens at most about a hundred times
                            // rather than once per row.
                            if (progressBar1.Value != progressValue)
                            {
                                progressBar1.Value = progressValue;
                                // Application.DoEvents lets pending UI messages, such as a click
                                // on btnCancel, run before the next parent checks _cancelSync.
                                Application.DoEvents();
                                using (Font f = new Font(Font,FontStyle.Regular))
                                {
                                    // The text is drawn straight onto the bar's surface with a
                                    // Font built from the form's Font, and that Font is disposed
                                    // right after the call.
                                    progressBar1.CreateGraphics().DrawString(progressText, f, Brushes.Black, pointF);
                                }
                            }
                        }
                    }
                    // Resets the bar and hides the button so the next run starts from an empty,
                    // hidden bar.
                    progressBar1.Visible = false;
                    progressBar1.Value = 0;
                    btnCancel.Visible = false;
                    Cursor.Current = Cursors.WaitCursor;
                }
            }
            return true;
        }
        #endregion

        private void CloseCurrentCompanyTables(string company)
        {
        }

        private void CloseCurrentCompanySARATables(string company)
        {
        }

        private void SaveMatchingVELNENIXOutlookID(int matchRow, string velnenixOutlookID)
        {
            // The company picks the database, the contact type picks the table, and the line
            // reference identifies the record to update.
            string company = Grid1.get_TextMatrix(matchRow, _companyCol).ToString();
            string contactType = Grid1.get_TextMatrix(matchRow, _contactTypeCol).ToString();
            string lineref = Grid1.get_TextMatrix(matchRow, _lineRefCol).ToString();

            string pathtblcnt = string.Empty;

            // Only VENDOR, CLIENT and JOB, in any case, choose a table; any other type leaves
            // pathtblcnt as string.Empty.
            switch (contactType.ToUpper())
            {
                case "VENDOR": // Vendors
                    pathtblcnt = "vndcnt";
                    break;
                case "CLIENT":
                    pathtblcnt = "clncnt";
                    break;
                case "JOB": // Jobs
                    pathtblcnt = "jobcnt";
                    break;
            }
            // Each call opens its own database, connection and transaction, so every matched row
            // is a separate committed write.
            using (NorveTor.SQL.Database dtb = DatabaseConnection.Server.GetDatabase(company))
            {
                try
                {
                    using (NorveTor.SQL.Connection connJob = dtb.CreateConnection())
                    {
                        using (NorveTor.SQL.Transaction trnJob = connJob.BeginTransaction())
                        {
                            // Sets field "msolid" to the new ID in the record whose "linref"
                            // equals lineref; Commit runs only if this call returns without an
                            // exception.
                            MiddleMan.IsUpdatedField(trnJob, pathtblcnt, "msolid", velnenixOutlookID, lineref, "linref", false);
                            trnJob.Commit();
                        }
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {
                    // An SQLException is logged and shown to the user and is not rethrown, so the
                    // calling loop goes on with the next row.
                    Sage.Diagnostics.Log.Exception(ex);
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
            }
        }

        private void UpdateGridDataByLineGUID(Contact contact, string lineGUIDS, string velnenixOutlookID)
        {

            // lastRow bounds the scan, and rows are checked from 1 to lastRow inclusive.
            int lastRow = GridManager.Fnd_Lst(Grid1);

            // lineGUIDS is passed by ref and the loop runs until it is empty, so each Str_Nxt_Stx
            // call takes the next App.Tab-separated GUID out of it.
            while (lineGUIDS.Length > 0)
            {
                string lineGUID = MBString.Str_Nxt_Stx(ref lineGUIDS, App.Tab);

                // Every row whose line reference equals the GUID is updated, not just the first,
                // so each GUID costs a full grid scan.
                for (int i = 1; i <= lastRow; i++)
                {
                    if (Grid1.get_TextMatrix(i, _lineRefCol) == lineGUID)
                    {
                        Grid1.set_TextMatrix(i, _outlookLinkCol, "Sync");

                        // Each Update flag on the Contact decides whether its field is copied, and
                        // any copied field sets Changes to -1.
                        if (contact.UpdateFullName)
                        {
                            Grid1.set_TextMatrix(i, _contactNameCol, contact.FullName);
                            this.Changes = -1;
                        }
                        if (contact.UpdateJobTitle)
                        {
                            Grid1.set_TextMatrix(i, _jobTitleCol, contact.JobTitle);
                            this.Changes = -1;
                        }
                        if (contact.UpdatePhone)
                        {
                            Grid1.set_TextMatrix(i, _phoneCol, contact.Phone);
                            this.Changes = -1;
                        }
                        if (contact.UpdatePhoneExt)
                        {
                            Grid1.set_TextMatrix(i, _phoneExtCol, contact.PhoneExt);
                            this.Changes = -1;
                        }
                        if (contact.UpdateEmail)
                        {
                            Grid1.set_TextMatrix(i, _emailCol, contact.EmailAddress);
                            this.Changes = -1;
                        }
                        if (contact.UpdateMobile)
                        {
                            Grid1.set_TextMatrix(i, _cellPhoneCol, contact.MobilePhone);
                            this.Changes = -1;
                        }
                        if (contact.UpdateFax)
                        {
                            Grid1.set_TextMatrix(i, _faxCol, contact.FaxNumber);
                            this.Changes = -1;
                        }
                        if (contact.UpdateOther)
                        {
                            Grid1.set_TextMatrix(i, _otherPhoneCol, contact.OtherPhone);
                            this.Changes = -1;
                        }

                        // The ID is written to every matching row, even when no field flag is set.
                        Grid1.set_TextMatrix(i, _outlookIDCol, velnenixOutlookID);

                        string company = Grid1.get_TextMatrix(i, _companyCol).ToString();

                        string contactType = Grid1.get_TextMatrix(i, _contactTypeCol).ToString();

                        string pathtblcnt = string.Empty;

                        switch (contactType.ToUpper())
                        {
                            case "VENDOR": // Vendors
                                pathtblcnt = "vndcnt";
                                break;
                            case "CLIENT":
                                pathtblcnt = "clncnt";
                                break;
                            case "JOB": // Jobs
                                pathtblcnt = "jobcnt";
                                break;
                        }
                        // As in SaveMatchingVELNENIXOutlookID, the write goes to the row's own
                        // company database with one transaction per row; SQL errors are logged,
                        // shown and not rethrown.
                        using (NorveTor.SQL.Database DTB = DatabaseConnection.Server.GetDatabase(company))
                        {
                            try
                            {
                                using (NorveTor.SQL.Connection connJob = DTB.CreateConnection())
                                {
                                    using (NorveTor.SQL.Transaction trnJob = connJob.BeginTransaction())
                                    {
                                        MiddleMan.IsUpdatedField(trnJob, pathtblcnt, "msolid", velnenixOutlookID, lineGUID, "linref", false);
                                        trnJob.Commit();
                                    }
                                }
                            }
                            catch (NorveTor.SQL.Exceptions.SQLException ex)
                            {
                                Sage.Diagnostics.Log.Exception(ex);
                                MessageStrings.ShowSQLErrorMessage(ex.Message);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like UpdateGridDataByLineGUID, but existingOutlookIDS maps line GUIDs to IDs
        /// already stored in the tables, in the shape GetVELNENIXOutlookIDFromLineGUID returns, and
        /// such lines keep their stored ID.
        /// </summary>
        private void UpdateGridDataByLineGUIDAndExistingOutlookID(Contact contact, string lineGUIDS, string velnenixOutlookID, Dictionary<string, string> existingOutlookIDS)
        {
            int lastRow = GridManager.Fnd_Lst(Grid1);

            while (lineGUIDS.Length > 0)
            {
                string lineGUID = MBString.Str_Nxt_Stx(ref lineGUIDS, App.Tab);
                for (int i = 1; i <= lastRow; i++)
                {
                    if (Grid1.get_TextMatrix(i, _lineRefCol) == lineGUID)
                    {
                        Grid1.set_TextMatrix(i, _outlookLinkCol, "Sync");

                        if (contact.UpdateFullName)
                        {
                            Grid1.set_TextMatrix(i, _contactNameCol, contact.FullName);
                            this.Changes = -1;
                        }
                        if (contact.UpdateJobTitle)
                        {
                            Grid1.set_TextMatrix(i, _jobTitleCol, contact.JobTitle);
                            this.Changes = -1;
                        }
                        if (contact.UpdatePhone)
                        {
                            Grid1.set_TextMatrix(i, _phoneCol, contact.Phone);
                            this.Changes = -1;
                        }
                        if (contact.UpdatePhoneExt)
                        {
                            Grid1.set_TextMatrix(i, _phoneExtCol, contact.PhoneExt);
                            this.Changes = -1;
                        }
                        if (contact.UpdateEmail)
                        {
                            Grid1.set_TextMatrix(i, _emailCol, contact.EmailAddress);
                            this.Changes = -1;
                        }
                        if (contact.UpdateMobile)
                        {
                            Grid1.set_TextMatrix(i, _cellPhoneCol, contact.MobilePhone);
                            this.Changes = -1;
                        }
                        if (contact.UpdateFax)
                        {
                            Grid1.set_TextMatrix(i, _faxCol, contact.FaxNumber);
                            this.Changes = -1;
                        }
                        if (contact.UpdateOther)
                        {
                            Grid1.set_TextMatrix(i, _otherPhoneCol, contact.OtherPhone);
                            this.Changes = -1;
                        }

                        // If the table already holds an ID for this line, the grid shows that ID
                        // and nothing is written. Only lines without one get velnenixOutlookID
                        // saved.
                        bool existingID = false;
                        string lineOutlookID = velnenixOutlookID;
                        // The GUID is looked up by a linear scan of the pairs, and the first key
                        // equal to lineGUID wins.
                        foreach (KeyValuePair<string, string> item in existingOutlookIDS)
                        {
                            if (item.Key == lineGUID)
                            {
                                lineOutlookID = item.Value;
                                existingID = true;
                                break;
                            }
                        }

                        // Example: if existingOutlookIDS maps GUID A to 17 and velnenixOutlookID
                        // is 42, a row for A shows 17 and no write runs, while a row for another
                        // GUID shows 42 and has 42 saved.
                        Grid1.set_TextMatrix(i, _outlookIDCol, lineOutlookID);

                        // write VELNENIXOutlookID to tables only if it's a new GUID
                        // if it's an existing GUID, there's a unique ID already in the table
                        if (!existingID)
                        {
                            string company = Grid1.get_TextMatrix(i, _companyCol).ToString();

                            string contactType = Grid1.get_TextMatrix(i, _contactTypeCol).ToString();

                            string pathtblcnt = string.Empty;

                            switch (contactType.ToUpper())
                            {
                                case "VENDOR": // Vendors
                                    pathtblcnt = "vndcnt";
                                    break;
                                case "CLIENT":
                                    pathtblcnt = "clncnt";
                                    break;
                                case "JOB": // Jobs
                                    pathtblcnt = "jobcnt";
                                    break;
                            }
                            using (NorveTor.SQL.Database DTB = DatabaseConnection.Server.GetDatabase(company))
                            {
                                try
                                {
                                    using (NorveTor.SQL.Connection connJob = DTB.CreateConnection())
                                    {
                                        using (NorveTor.SQL.Transaction trnJob = connJob.BeginTransaction())
                                        {
                                            // The value saved here is always velnenixOutlookID,
                                            // because this branch runs only for GUIDs with no
                                            // stored ID.
                                            MiddleMan.IsUpdatedField(trnJob, pathtblcnt, "msolid", velnenixOutlookID, lineGUID, "linref", false);
                                            trnJob.Commit();
                                        }
                                    }
                                }
                                catch (NorveTor.SQL.Exceptions.SQLException ex)
                                {
                                    Sage.Diagnostics.Log.Exception(ex);
                                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a map from line GUID to the "msolid" value already stored for that line, read
        /// from the table chosen by each matching row's contact type in that row's company
        /// database.
        /// </summary>
        private Dictionary<string, string> GetVELNENIXOutlookIDFromLineGUID(string lineGUIDS)
        {
            Dictionary<string, string> existingOutlookIDS = new Dictionary<string, string>();

            int lastRow = GridManager.Fnd_Lst(Grid1);

            while (lineGUIDS.Length > 0)
            {
                string lineGUID = MBString.Str_Nxt_Stx(ref lineGUIDS, App.Tab);
                for (int i = 1; i <= lastRow; i++)
                {
                    if (Grid1.get_TextMatrix(i, _lineRefCol) == lineGUID)
                    {
                        string company = Grid1.get_TextMatrix(i, _companyCol).ToString();

                        string contactType = Grid1.get_TextMatrix(i, _contactTypeCol).ToString();

                        string pathtblcnt = string.Empty;

                        switch (contactType.ToUpper())
                        {
                            case "VENDOR": // Vendors
                                pathtblcnt = "vndcnt";
                                break;
                            case "CLIENT":
                                pathtblcnt = "clncnt";
                                break;
                            case "JOB": // Jobs
                                pathtblcnt = "jobcnt";
                                break;
                        }
                        // The connection is disposed after the read; there is no try/catch here,
                        // so an SQL exception reaches the caller.
                        using (NorveTor.SQL.Connection connJob = DatabaseConnection.Server.GetDatabase(company).CreateConnection())
                        {
                            string outlookExistingID = MiddleMan.GetField(connJob, pathtblcnt, "msolid", lineGUID, "linref");
                            // Empty values are left out, so a GUID becomes a key only when its
                            // table already holds a non-empty ID.
                            if (outlookExistingID.Length > 0)
                            {
                                // The indexer is used rather than Add, so a GUID found on several
                                // rows does not throw, and the last row read sets the value.
                                existingOutlookIDS[lineGUID] = outlookExistingID;
                            }
                        }
                    }
                }
            }
            return existingOutlookIDS;
        }

        /// <summary>
        /// Refreshes every grid row whose ID cell equals contact.VELNENIXOutlookGUID, which after
        /// UpdateVELNENIXOutlookID includes rows that received a shared ID. Only the grid changes
        /// here: flagged fields are copied and the row is marked "Sync", while the ID cell and the
        /// tables are left as they are.
        /// </summary>
        private void UpdateGridDataByOutlookGUID(Contact contact)
        {
            int lastRow = GridManager.Fnd_Lst(Grid1);
            string velnenixOutlookGUID = contact.VELNENIXOutlookGUID;

            for (int i = 1; i <= lastRow; i++)
            {
                // The comparison is exact and case-sensitive.
                if (Grid1.get_TextMatrix(i, _outlookIDCol) == velnenixOutlookGUID)
                {
                    Grid1.set_TextMatrix(i, _outlookLinkCol, "Sync");

                    if (contact.UpdateFullName)
                    {
                        Grid1.set_TextMatrix(i, _contactNameCol, contact.FullName);
                        this.Changes = -1;
                    }
                    if (contact.UpdateJobTitle)
                    {
                        Grid1.set_TextMatrix(i, _jobTitleCol, contact.JobTitle);
                        this.Changes = -1;
                    }
                    if (contact.UpdatePhone)
                    {
                        Grid1.set_TextMatrix(i, _phoneCol, contact.Phone);
                        this.Changes = -1;
                    }
                    if (contact.UpdatePhoneExt)
                    {
                        Grid1.set_TextMatrix(i, _phoneExtCol, contact.PhoneExt);
                        this.Changes = -1;
                    }
                    if (contact.UpdateEmail)
                    {
                        Grid1.set_TextMatrix(i, _emailCol, contact.EmailAddress);
                        this.Changes = -1;
                    }
                    if (contact.UpdateMobile)
                    {
                        Grid1.set_TextMatrix(i, _cellPhoneCol, contact.MobilePhone);
                        this.Changes = -1;
                    }
                    if (contact.UpdateFax)
                    {
                        Grid1.set_TextMatrix(i, _faxCol, contact.FaxNumber);
                        this.Changes = -1;
                    }
                    if (contact.UpdateOther)
                    {
                        Grid1.set_TextMatrix(i, _otherPhoneCol, contact.OtherPhone);
                        this.Changes = -1;
                    }
                }
            }
        }
        /// <summary>
        /// This method collects information about the UI Management Contacts that have been updated in the GRID since the
        /// last synchronization with Outlook.  The method processes all rows of the grid, but only those rows that have
        /// a contact record and a SYNC member are considered valid.
        /// 
        /// </summary>
        /// <returns>Returns the contacts of the grid that are valid for synchronizing with Outlook</returns>
        private List<Contact> GetSyncList(List<string> contactsToRemove)
        {
            int lastRow = GridManager.Fnd_Lst(Grid1);

            List<Contact> contactsSync = new List<Contact>();

            for (int i = 1; i <= lastRow; i++)
            {
                string syncItem = Grid1.get_TextMatrix(i, _outlookLinkCol);
                string velnenixOutlookID = Grid1.get_TextMatrix(i, _outlookIDCol);

                // A row qualifies only when its contact record number is above zero, its link cell
                // is exactly "Sync" (case-sensitive), and its ID is not in contactsToRemove.
                if (MBString.Str_Num_Val(Grid1.get_TextMatrix(i, _contactRecordCol)) > 0 && syncItem == "Sync" && !contactsToRemove.Contains(velnenixOutlookID))
                {
                    Contact contactoWork = new Contact();

                    contactoWork.CompanyDirectory = Grid1.get_TextMatrix(i, _companyCol);
                    contactoWork.FullName = Grid1.get_TextMatrix(i, _contactNameCol);
                    contactoWork.JobTitle = Grid1.get_TextMatrix(i, _jobTitleCol);
                    contactoWork.Phone = Grid1.get_TextMatrix(i, _phoneCol);
                    // The extension is trimmed but the phone is not, so an extension of only
                    // blanks counts as no extension.
                    contactoWork.PhoneExt = Grid1.get_TextMatrix(i, _phoneExtCol).Trim();

                    // PhonePlusExt is filled only when both phone and extension are present and
                    // the extension yields digits; otherwise it stays empty and cannot equal a
                    // non-empty parent key.
                    if (contactoWork.Phone.Length > 0 && contactoWork.PhoneExt.Length > 0)
                    {
                        // verify that PhoneExt has numbers and formats
                        string phoneExt = contactoWork.PhoneExt.FormatPhoneWithOnlyNumbers();

                        if (phoneExt.Length > 0)
                        {
                            // we'll use this above in the FindMatchingContactsToAdd method
                            contactoWork.PhonePlusExt = (contactoWork.Phone + contactoWork.PhoneExt).FormatPhoneWithOnlyNumbers();
                        }
                        else
                        {
                            // invalid PhoneExt; no combined phone number
                            contactoWork.PhonePlusExt = string.Empty;
                        }
                    }
                    else
                    {
                        contactoWork.PhonePlusExt = string.Empty;
                    }
                    
                    contactoWork.EmailAddress = Grid1.get_TextMatrix(i, _emailCol);
                    contactoWork.UniqueContactSync = Grid1.get_TextMatrix(i, _uniqueContactCol);

                    contactoWork.MobilePhone = Grid1.get_TextMatrix(i, _cellPhoneCol);
                    contactoWork.FaxNumber = Grid1.get_TextMatrix(i, _faxCol);
                    contactoWork.OtherPhone = Grid1.get_TextMatrix(i, _otherPhoneCol);

                    // ContactGUID comes from the line reference column, the same key the
                    // UpdateGridDataByLineGUID methods search on.
                    contactoWork.ContactGUID = Grid1.get_TextMatrix(i, _lineRefCol);

                    contactoWork.VELNENIXOutlookGUID = velnenixOutlookID;

                    contactoWork.GridRow = i;

                    string companyName = string.Empty;
                    string address1 = string.Empty;
                    string address2 = string.Empty;
                    string city = string.Empty;
                    string state = string.Empty;
                    string zip = string.Empty;

                    // Each qualifying row costs one database read; the ref strings start empty and
                    // are filled from the contact's header record.
                    GetCompanyAndMailingAddress(contactoWork.CompanyDirectory
                                              , Grid1.get_TextMatrix(i, _contactTypeCol)
                                              , MBString.Str_Num_Val(Grid1.get_TextMatrix(i, _contactRecordCol))
                                              , ref companyName
                                              , ref address1
                                              , ref address2
                                              , ref city
                                              , ref state
                                              , ref zip);

                    contactoWork.CompanyName = companyName;
                    contactoWork.BusinessAddress = address1;
                    contactoWork.BusinessAddress2 = address2;
                    contactoWork.BusinessCity = city;
                    contactoWork.BusinessState = state;
                    contactoWork.BusinessZip = zip;

                    contactsSync.Add(contactoWork);
                }
            }
            return contactsSync;
        }
        #endregion Private Methods

        #region Synchronization

        private List<int> GetRowsWithVELNENIXOutlookID()
        {
            List<int> returnList = new List<int>();

            int lastRow = GridManager.Fnd_Lst(Grid1);

            for (int i = 1; i <= lastRow; i++)
            {
                // A row counts as having an ID only when Str_Num_Val of its ID cell is above zero;
                // the contact record column is not checked here.
                if (MBString.Str_Num_Val(Grid1.get_TextMatrix(i, _outlookIDCol)) > 0)
                    returnList.Add(i);
            }
            return returnList;
        }

        private List<int> GetRowsWithoutVELNENIXOutlookID()
        {
            List<int> returnList = new List<int>();

            int lastRow = GridManager.Fnd_Lst(Grid1);

            for (int i = 1; i <= lastRow; i++)
            {
                // A row needs a contact record number above zero and an ID value of zero, so a row
                // that fails both tests is in neither list.
                if (MBString.Str_Num_Val(Grid1.get_TextMatrix(i, _contactRecordCol)) > 0 &&
                    MBString.Str_Num_Val(Grid1.get_TextMatrix(i, _outlookIDCol)) == 0)
                    returnList.Add(i);
            }
            return returnList;
        }

        /// <summary>
        /// Returns rows from rowsWithoutVELNENIXOutlookID, in list order, that match the parent's
        /// values; a parent whose unique flag is "yes" in any case matches nothing.
        /// </summary>
        private List<int> FindMatchingRows(int parentRow, List<int> rowsWithoutVELNENIXOutlookID, string phnnum, string phnext, string e_mail, string cllphn, string uniqueContact)
        {
            List<int> returnList = new List<int>();

            if (uniqueContact.ToLower() != "yes")
            {
                foreach (int i in rowsWithoutVELNENIXOutlookID)
                {
                    if (i != parentRow)
                    {
                        // Targets marked unique are skipped as well, so a unique contact never
                        // receives or passes on an ID here.
                        string targetUniqueContact = Grid1.get_TextMatrix(i, _uniqueContactCol).ToLower();

                        if (targetUniqueContact != "yes")
                        {
                            string targetEmail = Grid1.get_TextMatrix(i, _emailCol);

                            // Keys are tried in order: email, then mobile phone, then phone plus
                            // extension. The first hit adds the row and continue skips the rest,
                            // so a row is added at most once. Comparisons ignore case, and an
                            // empty parent value never matches, even against an empty target cell.
                            if (e_mail.Length > 0 && e_mail.ToLower() == targetEmail.ToLower())
                            {
                                returnList.Add(i);
                                continue;
                            }

                            string targetCell = Grid1.get_TextMatrix(i, _cellPhoneCol);

                            if (cllphn.Length > 0 && cllphn.ToLower() == targetCell.ToLower())
                            {
                                returnList.Add(i);
                                continue;
                            }

                            string targetPhn = Grid1.get_TextMatrix(i, _phoneCol);
                            string targetPhnExt = Grid1.get_TextMatrix(i, _phoneExtCol);

                            // Phone counts only when both sides have a phone and an extension, so
                            // two rows with the same phone and no extensions do not match.
                            if (phnnum.Length > 0 && targetPhn.Length > 0 && phnext.Length > 0 && targetPhnExt.Length > 0)
                            {
                                string phnextNum = phnext.FormatPhoneWithOnlyNumbers();

                                if (phnextNum.Length > 0)
                                {
                                    string targePhnExtNum = targetPhnExt.FormatPhoneWithOnlyNumbers();

                                    if (targePhnExtNum.Length > 0)
                                    {
                                        string targetPhnPlusExt = (targetPhn + targetPhnExt).FormatPhoneWithOnlyNumbers();
                                        string checkAgainstPhone = (phnnum + phnext).FormatPhoneWithOnlyNumbers();

                                        // Each side is joined as phone then extension and passed
                                        // through FormatPhoneWithOnlyNumbers before the exact
                                        // comparison.
                                        if (targetPhnPlusExt == checkAgainstPhone)
                                        {
                                            returnList.Add(i);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Applies the FindMatchingRows keys to Contact objects: email, then mobile phone, then the
        /// precomputed PhonePlusExt. Comparisons ignore case, and an empty parent value never
        /// matches.
        /// </summary>
        private List<Contact> FindMatchingContactsToAdd(List<Contact> contactsAdd, List<Contact> contactsNoOutlookCommand, string parentContactGUID, string parentCompany, string phnPlusExt, string e_mail, string cllphn, string uniqueContact)
        {
            List<Contact> contactsMatch = new List<Contact>();

            if (uniqueContact.ToLower() != "yes")
            {
                // this search will patch records that have been updated via Contact objects in this process
                foreach (Contact contactCompare in contactsAdd)
                {
                    // Only the parent itself is skipped: a contact with the same GUID but a
                    // different CompanyDirectory is still a candidate.
                    if (contactCompare.ContactGUID != parentContactGUID ||
                        contactCompare.ContactGUID == parentContactGUID && contactCompare.CompanyDirectory != parentCompany)
                    {
                        // contactsAdd may have sync items that have already been designated Matching
                        if (!contactCompare.IsProcessedForSync && !(contactCompare.UniqueContactSync.ToLower() == "yes"))
                        {
                            if (e_mail.Length > 0 && e_mail.ToLower() == contactCompare.EmailAddress.ToLower())
                            {
                                contactsMatch.Add(contactCompare);
                                continue;
                            }

                            if (cllphn.Length > 0 && cllphn.ToLower() == contactCompare.MobilePhone.ToLower())
                            {
                                contactsMatch.Add(contactCompare);
                                continue;
                            }

                            if (phnPlusExt.Length > 0 && phnPlusExt.ToLower() == contactCompare.PhonePlusExt.ToLower())
                            {
                                contactsMatch.Add(contactCompare);
                            }
                        }
                    }
                }

                // this search will patch records that were already existing and didn't have updates

                foreach (Contact contactCompare in contactsNoOutlookCommand)
                {
                    // The second list gets only the unique-flag skip, with no parent or
                    // IsProcessedForSync check, so its contents depend entirely on what the caller
                    // passes in.
                    if (contactCompare.UniqueContactSync.ToLower() == "yes")
                    {
                        continue;
                    }

                    if (e_mail.Length > 0 && e_mail.ToLower() == contactCompare.EmailAddress.ToLower())
                    {
                        contactsMatch.Add(contactCompare);
                        continue;
                    }

                    if (cllphn.Length > 0 && cllphn.ToLower() == contactCompare.MobilePhone.ToLower())
                    {
                        contactsMatch.Add(contactCompare);
                        continue;
                    }

                    if (phnPlusExt.Length > 0 && phnPlusExt.ToLower() == contactCompare.PhonePlusExt.ToLower())
                    {
                        contactsMatch.Add(contactCompare);
                    }
                }
            }
            return contactsMatch;
        }

        /// <summary>
        /// This method gets company name and address data for a company and contact header record to decorate the contact 
        /// information going in for the synchronization process with Outlook.
        /// </summary>
        /// <param name="company"></param>
        /// <param name="contactType"></param>
        /// <param name="contactHeaderRecord"></param>
        /// <param name="companyName"></param>
        /// <param name="address1"></param>
        /// <param name="address2"></param>
        /// <param name="city"></param>
        /// <param name="state"></param>
        /// <param name="zip"></param>
        private void GetCompanyAndMailingAddress(string company, string contactType, decimal contactHeaderRecord, ref string companyName, ref string address1, ref string address2, ref string city, ref string state, ref string zip)
        {
            string tableName = string.Empty;
            string fieldNames = string.Empty;

            // The contact type picks the header table and name field; for example VENDOR reads
            // "vndnme,addrs1,addrs2,ctynme,state_,zipcde" from actpay where recnum equals
            // contactHeaderRecord.
            switch (contactType.ToUpper())
            {
                case "JOB": // Jobs
                    tableName = "actrec";
                    fieldNames = "jobnme,";
                    break;
                case "VENDOR": // Vendors
                    tableName = "actpay";
                    fieldNames = "vndnme,";
                    break;
                case "CLIENT": // Clients
                    tableName = "reccln";
                    fieldNames = "clnnme,";
                    break;
            }
            fieldNames += "addrs1,addrs2,ctynme,state_,zipcde";

            using (NorveTor.SQL.Connection connJob = DatabaseConnection.Server.GetDatabase(company).CreateConnection())
            {
                // contactHeaderRecord is converted to text for the key, so 42 becomes "42".
                string companyFields = MiddleMan.GetField(connJob, tableName, fieldNames, contactHeaderRecord.ToString(), "recnum");

                // Fields are taken one at a time in the order they were listed, so these calls
                // must stay in the same order as fieldNames.
                companyName = MBString.Str_Nxt_Str(1, ref companyFields, App.Tab);

                // For JOB the name is still read first and then cleared, which keeps the address
                // fields that follow in step.
                if (contactType.ToUpper() == "JOB")
                {
                    companyName = "";
                }

                address1 = MBString.Str_Nxt_Str(1, ref companyFields, App.Tab);
                address2 = MBString.Str_Nxt_Str(1, ref companyFields, App.Tab);
                city = MBString.Str_Nxt_Str(1, ref companyFields, App.Tab);
                state = MBString.Str_Nxt_Str(1, ref companyFields, App.Tab);
                zip = MBString.Str_Nxt_Str(1, ref companyFields, App.Tab);
            }
        }
        #endregion Synchronization
    }
}
#endregion OutlookXClosure
