/*
 * Prepares the rows that a later sync with Outlook reads, filling the keyed collections on a
 * ContactManager: one row per group of matching contact records, with every field set to either a
 * single merged value or a tab-separated list for the user to resolve. BuildAddToOutlook handles
 * records from GetAddList, and BuildSyncToOutlook handles records from GetSyncList by comparing
 * them with the Outlook contact found by their stored Outlook GUID. Both share syncKey, passed by
 * ref, so row keys keep rising across calls. Both rely on FindEntriesToReconcile to merge a group
 * and list its conflicting fields, and on EntriesToReconcile to build the choice lists.
 * PhoneNumberFormatConflictLineGUIDS then scans the finished phone, fax, mobile and other-phone
 * rows for values that fail IsValidUSPhoneFormat.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    internal partial class Frm7_4 : VbxForm
    {
        /// <summary>
        /// Builds one row per group of records from GetAddList. Each record not yet absorbed into
        /// an earlier group either becomes a plain add or, if matches exist, a merged row. syncKey
        /// is raised once per row and written to every collection used here, so all of a row's
        /// fields and flags share that key. contactAddCounter counts rows that need no user choice.
        /// velnenixConflictsToResolve counts rows where at least one field holds a tab-separated
        /// list of differing values.
        /// </summary>
        private void BuildAddToOutlook(ref int syncKey, ref int velnenixConflictsToResolve, ref int contactAddCounter,
                                       ContactManager contactManager)
        {
            // When the add list is empty the method returns without touching syncKey, the counters
            // or contactManager.
            List<Contact> velnenixContactsSync = GetAddList();
            if (velnenixContactsSync.Count > 0)
            {
                // This list is only passed through to FindMatchingContactsToAdd as the second pool
                // to search for matches.
                List<Contact> velnenixNoOutlookCommandList = GetNoOutlookCommandList();
                for (int i = 0; i <= velnenixContactsSync.Count - 1; i++)
                {
                    Contact velnenixContact = velnenixContactsSync[i];
                    // Records already flagged, either as a group leader or through
                    // MarkContactsAsProcessed on an earlier pass, are skipped so that no record
                    // lands in two rows.
                    if (!velnenixContact.IsProcessedForSync)
                    {
                        List<Contact> matchingContacts = FindMatchingContactsToAdd(
                            velnenixContactsSync, velnenixNoOutlookCommandList,
                            velnenixContact.ContactGUID, velnenixContact.CompanyDirectory,
                            velnenixContact.PhonePlusExt, velnenixContact.EmailAddress,
                            velnenixContact.MobilePhone, velnenixContact.UniqueContactSync);
                        // The leader is flagged at once, so later iterations and later matcher
                        // calls that test IsProcessedForSync will pass over it.
                        velnenixContact.IsProcessedForSync = true;

                        if (matchingContacts.Count > 0)
                        {
                            // Flags every record in the add list with the same ContactGUID and
                            // CompanyDirectory as any match. Those records are then skipped by the
                            // check at the top of the loop.
                            MarkContactsAsProcessed(matchingContacts, ref velnenixContactsSync);
                        }

                        if (matchingContacts.Count == 0)
                        {
                            // The key is raised before any write, so this row never reuses the key
                            // of the previous row or of a row written by an earlier Build call.
                            syncKey++;
                            contactAddCounter++;

                            contactManager.FullNameSync.Add(syncKey, velnenixContact.FullName);
                            contactManager.JobTitleSync.Add(syncKey, velnenixContact.JobTitle);
                            contactManager.PhoneSync.Add(syncKey, velnenixContact.Phone);
                            contactManager.PhoneExtSync.Add(syncKey, velnenixContact.PhoneExt);
                            contactManager.EmailSync.Add(syncKey, velnenixContact.EmailAddress);
                            contactManager.MobileSync.Add(syncKey, velnenixContact.MobilePhone);
                            contactManager.FaxSync.Add(syncKey, velnenixContact.FaxNumber);
                            contactManager.OtherSync.Add(syncKey, velnenixContact.OtherPhone);
                            // The Outlook GUID is stored even for adds. ContactExistsInSyncList
                            // later scans OutlookIDSync, so a record whose GUID already has a row
                            // here is skipped by BuildSyncToOutlook when the same contactManager
                            // is used.
                            contactManager.OutlookIDSync.Add(syncKey, velnenixContact.VELNENIXOutlookGUID);
                            contactManager.LineRefSync.Add(syncKey, velnenixContact.ContactGUID);
                            contactManager.CompanySync.Add(syncKey, velnenixContact.CompanyName);
                            contactManager.Address1Sync.Add(syncKey, velnenixContact.BusinessAddress);
                            contactManager.Address2Sync.Add(syncKey, velnenixContact.BusinessAddress2);
                            contactManager.CitySync.Add(syncKey, velnenixContact.BusinessCity);
                            contactManager.StateSync.Add(syncKey, velnenixContact.BusinessState);
                            contactManager.ZipSync.Add(syncKey, velnenixContact.BusinessZip);

                            // A new row starts with every field marked for update and not skipped.
                            // The same nine flags are written for every row in both Build methods.
                            contactManager.UpdateFullName.Add(syncKey, true);
                            contactManager.UpdateJobTitle.Add(syncKey, true);
                            contactManager.UpdatePhone.Add(syncKey, true);
                            contactManager.UpdatePhoneExt.Add(syncKey, true);
                            contactManager.UpdateEmail.Add(syncKey, true);
                            contactManager.UpdateMobile.Add(syncKey, true);
                            contactManager.UpdateFax.Add(syncKey, true);
                            contactManager.UpdateOther.Add(syncKey, true);
                            contactManager.SkipSync.Add(syncKey, false);
                        }
                        else
                        {
                            string enteredFullName = string.Empty;
                            string enteredJobTitle = string.Empty;
                            string enteredPhone = string.Empty;
                            string enteredPhoneExt = string.Empty;
                            string enteredEmailAddress = string.Empty;
                            string enteredMobilePhone = string.Empty;
                            string enteredFaxNumber = string.Empty;
                            string enteredOtherPhone = string.Empty;

                            // The leader is appended last. FindEntriesToReconcile keeps the last
                            // non-empty value per field, so the leader's own values win whenever
                            // they are filled in.
                            matchingContacts.Add(velnenixContact);
                            List<string> entriesToReconcile = FindEntriesToReconcile(
                                matchingContacts,
                                ref enteredFullName, ref enteredJobTitle, ref enteredPhone,
                                ref enteredPhoneExt, ref enteredEmailAddress,
                                ref enteredMobilePhone, ref enteredFaxNumber, ref enteredOtherPhone);

                            // Company and address are not merged: the row takes them from the
                            // leader alone, whatever the matched records hold.
                            syncKey++;
                            contactManager.OutlookIDSync.Add(syncKey, velnenixContact.VELNENIXOutlookGUID);
                            contactManager.CompanySync.Add(syncKey, velnenixContact.CompanyName);
                            contactManager.Address1Sync.Add(syncKey, velnenixContact.BusinessAddress);
                            contactManager.Address2Sync.Add(syncKey, velnenixContact.BusinessAddress2);
                            contactManager.CitySync.Add(syncKey, velnenixContact.BusinessCity);
                            contactManager.StateSync.Add(syncKey, velnenixContact.BusinessState);
                            contactManager.ZipSync.Add(syncKey, velnenixContact.BusinessZip);

                            contactManager.UpdateFullName.Add(syncKey, true);
                            contactManager.UpdateJobTitle.Add(syncKey, true);
                            contactManager.UpdatePhone.Add(syncKey, true);
                            contactManager.UpdatePhoneExt.Add(syncKey, true);
                            contactManager.UpdateEmail.Add(syncKey, true);
                            contactManager.UpdateMobile.Add(syncKey, true);
                            contactManager.UpdateFax.Add(syncKey, true);
                            contactManager.UpdateOther.Add(syncKey, true);
                            contactManager.SkipSync.Add(syncKey, false);

                            // Builds a tab-terminated list that starts with the leader's GUID,
                            // followed by each match with a different GUID. For example, leader A
                            // with matches B and A gives "A\tB\t". A match that shares the
                            // leader's GUID but has another directory is not repeated.
                            string lineGUIDS = velnenixContact.ContactGUID + '\t';
                            foreach (Contact contact in matchingContacts)
                            {
                                if (contact.ContactGUID != velnenixContact.ContactGUID)
                                {
                                    lineGUIDS = lineGUIDS + contact.ContactGUID + '\t';
                                }
                            }
                            // Unlike single adds and the rows from BuildSyncToOutlook, a merged
                            // row's LineRefSync value can hold several GUIDs. Anything that splits
                            // on tabs must expect this.
                            contactManager.LineRefSync.Add(syncKey, lineGUIDS);

                            // Only a group that merges without conflict counts as an add. A
                            // conflicting group counts toward velnenixConflictsToResolve instead.
                            if (entriesToReconcile.Count == 0)
                            {
                                // No entries to reconcile (no conflicts).
                                contactManager.FullNameSync.Add(syncKey, enteredFullName);
                                contactManager.JobTitleSync.Add(syncKey, enteredJobTitle);
                                contactManager.PhoneSync.Add(syncKey, enteredPhone);
                                contactManager.PhoneExtSync.Add(syncKey, enteredPhoneExt);
                                contactManager.EmailSync.Add(syncKey, enteredEmailAddress);
                                contactManager.MobileSync.Add(syncKey, enteredMobilePhone);
                                contactManager.FaxSync.Add(syncKey, enteredFaxNumber);
                                contactManager.OtherSync.Add(syncKey, enteredOtherPhone);
                                contactAddCounter++;
                            }
                            else
                            {
                                // Entries to reconcile, so let the user reconcile those conflicts.
                                velnenixConflictsToResolve++;

                                // Each of the eight contact fields takes the merged value unless
                                // FindEntriesToReconcile named that field. A named field takes the
                                // tab-separated list of distinct values from the group instead,
                                // and the user chooses among them.
                                if (!entriesToReconcile.Contains("FullName"))
                                {
                                    contactManager.FullNameSync.Add(syncKey, enteredFullName);
                                }
                                else
                                {
                                    // With two matched names, "Ann Lee" and "Ann B. Lee", this
                                    // stores "Ann Lee\tAnn B. Lee\t". The leader is in
                                    // matchingContacts too, so its value appears in the list.
                                    string entriesToAdd = EntriesToReconcile("FullName", matchingContacts);
                                    contactManager.FullNameSync.Add(syncKey, entriesToAdd);
                                }
                                if (!entriesToReconcile.Contains("JobTitle"))
                                {
                                    contactManager.JobTitleSync.Add(syncKey, enteredJobTitle);
                                }
                                else
                                {
                                    string entriesToAdd = EntriesToReconcile("JobTitle", matchingContacts);
                                    contactManager.JobTitleSync.Add(syncKey, entriesToAdd);
                                }
                                if (!entriesToReconcile.Contains("Phone"))
                                {
                                    contactManager.PhoneSync.Add(syncKey, enteredPhone);
                                }
                                else
                                {
                                    string entriesToAdd = EntriesToReconcile("Phone", matchingContacts);
                                    contactManager.PhoneSync.Add(syncKey, entriesToAdd);
                                }
                                if (!entriesToReconcile.Contains("PhoneExt"))
                                {
                                    contactManager.PhoneExtSync.Add(syncKey, enteredPhoneExt);
                                }
                                else
                                {
                                    string entriesToAdd = EntriesToReconcile("PhoneExt", matchingContacts);
                                    contactManager.PhoneExtSync.Add(syncKey, entriesToAdd);
                                }
                                if (!entriesToReconcile.Contains("EmailAddress"))
                                {
                                    contactManager.EmailSync.Add(syncKey, enteredEmailAddress);
                                }
                                else
                                {
                                    string entriesToAdd = EntriesToReconcile("EmailAddress", matchingContacts);
                                    contactManager.EmailSync.Add(syncKey, entriesToAdd);
                                }
                                if (!entriesToReconcile.Contains("MobilePhone"))
                                {
                                    contactManager.MobileSync.Add(syncKey, enteredMobilePhone);
                                }
                                else
                                {
                                    string entriesToAdd = EntriesToReconcile("MobilePhone", matchingContacts);
                                    contactManager.MobileSync.Add(syncKey, entriesToAdd);
                                }
                                if (!entriesToReconcile.Contains("FaxNumber"))
                                {
                                    contactManager.FaxSync.Add(syncKey, enteredFaxNumber);
                                }
                                else
                                {
                                    string entriesToAdd = EntriesToReconcile("FaxNumber", matchingContacts);
                                    contactManager.FaxSync.Add(syncKey, entriesToAdd);
                                }
                                if (!entriesToReconcile.Contains("OtherPhone"))
                                {
                                    contactManager.OtherSync.Add(syncKey, enteredOtherPhone);
                                }
                                else
                                {
                                    string entriesToAdd = EntriesToReconcile("OtherPhone", matchingContacts);
                                    contactManager.OtherSync.Add(syncKey, entriesToAdd);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares each record from GetSyncList with its Outlook contact and the other records
        /// sharing its Outlook GUID. A row is written only when the values conflict, or when some
        /// record or the Outlook item lacks a value that others have. Both kinds of row add one to
        /// velnenixToOutlookConflictsToResolve. Connection trouble is reported through the two ref
        /// flags rather than thrown. The finally block restores the progress bar, cancel button and
        /// cursor on every exit, including the early returns.
        /// </summary>
        private void BuildSyncToOutlook(ref int syncKey, ref int velnenixToOutlookConflictsToResolve,
                                        ContactManager contactManager, ref bool declinedOutlookAccess,
                                        ref bool cantConnectToOutlook, List<string> contactsToRemove)
        {
            try
            {
                // When GetCustomFolder reports it cannot connect, the method returns before
                // reading any records. The finally block still runs.
                Microsoft.Office.Interop.Outlook.MAPIFolder customFolder = GetCustomFolder(CUSTOMFOLDER, ref cantConnectToOutlook);
                if (cantConnectToOutlook) { return; }

                // contactsToRemove is handed to GetSyncList only, which builds the list of records
                // to compare.
                List<Contact> velnenixContactsSync = GetSyncList(contactsToRemove);

                int itemCounter = 0;
                int compareOutlook = 0;
                string msg = "Analyzing Outlook data...";
                PointF progPt = new PointF((progressBar1.Width / 2) - 60, (progressBar1.Height / 2) - 5);

                // Only runs of more than 4000 records get the progress bar and a focused cancel
                // button. Smaller runs just show the wait cursor, and the cancel test below stays
                // false because the button is hidden.
                if (velnenixContactsSync.Count > 4000)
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

                foreach (Contact velnenixContact in velnenixContactsSync)
                {
                    // _cancelSync is read only while the button is visible and is cleared before
                    // the question. Answering No continues the loop from this record, and a later
                    // click asks again.
                    if (btnCancel.Visible && _cancelSync)
                    {
                        _cancelSync = false;
                        if (MBMessageBox.mbMsgBox("Do you want to cancel syncing with Outlook?", MBMessageBox.MBButtons.YesNo) == MBMessageBox.MBResult.Yes)
                        {
                            progressBar1.Visible = false;
                            progressBar1.Value = 0;
                            btnCancel.Visible = false;
                            return;
                        }
                    }

                    // itemCounter counts every record, including those skipped below, so the
                    // percentage tracks position in the list rather than rows written.
                    itemCounter++;
                    // This loop does not test IsProcessedForSync. A record is skipped only when
                    // its Outlook GUID already has a row in OutlookIDSync, written earlier in this
                    // loop or by another Build call on the same contactManager.
                    if (!ContactExistsInSyncList(velnenixContact.VELNENIXOutlookGUID, contactManager))
                    {
                        // Collects the other unprocessed records carrying the same Outlook GUID.
                        // They are flagged so later searches exclude them, but their own turn in
                        // the loop is still decided by the GUID check above.
                        List<Contact> matchingContacts = FindMatchingContactsExistingInOutlook(velnenixContactsSync,
                                                            velnenixContact.ContactGUID, velnenixContact.CompanyDirectory, velnenixContact.VELNENIXOutlookGUID);
                        velnenixContact.IsProcessedForSync = true;
                        if (matchingContacts.Count > 0)
                        {
                            MarkContactsAsProcessed(matchingContacts, ref velnenixContactsSync);
                        }

                        Microsoft.Office.Interop.Outlook._ContactItem outlookContact = null;
                        // A null result, meaning no Outlook item for this GUID, just leaves
                        // Outlook out of the comparison; the group is still built from local
                        // records.
                        outlookContact = FindContactItemByID(velnenixContact.VELNENIXOutlookGUID);
                        if (outlookContact != null)
                        {
                            Contact tempContact = new Contact();
                            // Outlook properties can be null, so each one is read as an empty
                            // string. Every comparison later calls Length on these values.
                            tempContact.FullName = (outlookContact.FullName == null) ? string.Empty : outlookContact.FullName;
                            tempContact.JobTitle = (outlookContact.JobTitle == null) ? string.Empty : outlookContact.JobTitle;
                            var phoneNumber = (outlookContact.BusinessTelephoneNumber == null) ? string.Empty : outlookContact.BusinessTelephoneNumber;
                            var phoneNumberExt = string.Empty;
                            int andPosition = -1;
                            // Splits a business number into number and extension. This happens
                            // only when Str_Not_Ins returns true with a position greater than 6.
                            // The text from that position onward becomes the extension: it is
                            // upper-cased and stripped by Str_Stp_Chr of brackets, dashes, spaces,
                            // letters and dots.
                            if (MBString.Str_Not_Ins(0, phoneNumber, "0123456789 -()", out andPosition) && (andPosition > 6))
                            {
                                phoneNumberExt = phoneNumber.Substring(andPosition).Trim();
                                phoneNumberExt = MBString.Str_Stp_Chr(phoneNumberExt.ToUpper(), "()- ABCDEFGHIJKLMNOPQRSTUVWXYZ.");
                                // The number keeps only the text before andPosition - 1, so the
                                // one character just before the split position is dropped as well,
                                // and the result is trimmed.
                                phoneNumber = phoneNumber.Substring(0, andPosition - 1).Trim();
                            }
                            tempContact.Phone = phoneNumber;
                            tempContact.PhoneExt = phoneNumberExt;
                            tempContact.EmailAddress = (outlookContact.Email1Address == null) ? string.Empty : outlookContact.Email1Address;
                            tempContact.MobilePhone = (outlookContact.MobileTelephoneNumber == null) ? string.Empty : outlookContact.MobileTelephoneNumber;
                            tempContact.FaxNumber = (outlookContact.BusinessFaxNumber == null) ? string.Empty : outlookContact.BusinessFaxNumber;
                            tempContact.OtherPhone = (outlookContact.Business2TelephoneNumber == null) ? string.Empty : outlookContact.Business2TelephoneNumber;
                            tempContact.IsProcessedForSync = true;
                            // The Outlook values join the group as a throwaway Contact with no
                            // GUID, directory or address. Only the eight compared fields are
                            // filled in.
                            matchingContacts.Add(tempContact);
                        }

                        string enteredFullName = string.Empty;
                        string enteredJobTitle = string.Empty;
                        string enteredPhone = string.Empty;
                        string enteredPhoneExt = string.Empty;
                        string enteredEmailAddress = string.Empty;
                        string enteredMobilePhone = string.Empty;
                        string enteredFaxNumber = string.Empty;
                        string enteredOtherPhone = string.Empty;

                        // The group order is: matched local records, then the Outlook item if
                        // found, then this record. Because the last non-empty value wins, this
                        // record's filled fields win over Outlook's, and Outlook's win over the
                        // other records'.
                        matchingContacts.Add(velnenixContact);
                        List<string> entriesToReconcile = FindEntriesToReconcile(matchingContacts, ref enteredFullName,
                            ref enteredJobTitle, ref enteredPhone, ref enteredPhoneExt, ref enteredEmailAddress,
                            ref enteredMobilePhone, ref enteredFaxNumber, ref enteredOtherPhone);

                        // No field disagrees, so the only remaining reason for a row is a blank.
                        // If every member holds the same value or is blank in the same fields as
                        // all others, no row is written and syncKey stays unchanged.
                        if (entriesToReconcile.Count == 0)
                        {
                            bool missingFullName = false;
                            bool missingJobTitle = false;
                            bool missingPhone = false;
                            bool missingPhoneExt = false;
                            bool missingEmailAddress = false;
                            bool missingMobilePhone = false;
                            bool missingFaxNumber = false;
                            bool missingOtherPhone = false;
                            bool reconcileNeeded = false;

                            // Marks a field missing when the group has a merged value but some
                            // member, including the Outlook item, holds nothing for it. A group
                            // with one filled phone and one blank phone lands here, not among
                            // conflicts.
                            foreach (var matchingContact in matchingContacts)
                            {
                                if (enteredFullName.Length > 0 && matchingContact.FullName.Length == 0)
                                {
                                    reconcileNeeded = true;
                                    missingFullName = true;
                                }
                                if (enteredJobTitle.Length > 0 && matchingContact.JobTitle.Length == 0)
                                {
                                    reconcileNeeded = true;
                                    missingJobTitle = true;
                                }
                                if (enteredPhone.Length > 0 && matchingContact.Phone.Length == 0)
                                {
                                    reconcileNeeded = true;
                                    missingPhone = true;
                                }
                                if (enteredPhoneExt.Length > 0 && matchingContact.PhoneExt.Length == 0)
                                {
                                    reconcileNeeded = true;
                                    missingPhoneExt = true;
                                }
                                if (enteredEmailAddress.Length > 0 && matchingContact.EmailAddress.Length == 0)
                                {
                                    reconcileNeeded = true;
                                    missingEmailAddress = true;
                                }
                                if (enteredMobilePhone.Length > 0 && matchingContact.MobilePhone.Length == 0)
                                {
                                    reconcileNeeded = true;
                                    missingMobilePhone = true;
                                }
                                if (enteredFaxNumber.Length > 0 && matchingContact.FaxNumber.Length == 0)
                                {
                                    reconcileNeeded = true;
                                    missingFaxNumber = true;
                                }
                                if (enteredOtherPhone.Length > 0 && matchingContact.OtherPhone.Length == 0)
                                {
                                    reconcileNeeded = true;
                                    missingOtherPhone = true;
                                }
                            }

                            // A row written only for missing values still counts toward
                            // velnenixToOutlookConflictsToResolve, just like a row with differing
                            // values.
                            if (reconcileNeeded)
                            {
                                syncKey++;
                                velnenixToOutlookConflictsToResolve++;

                                if (missingFullName)
                                {
                                    // A missing field is stored as "Missing entry\t" followed by
                                    // the merged value. For example, a missing job title "Manager"
                                    // is stored as "Missing entry\tManager". Fields without a gap
                                    // store the merged value alone.
                                    contactManager.FullNameSync.Add(syncKey, "Missing entry\t" + enteredFullName);
                                }
                                else
                                {
                                    contactManager.FullNameSync.Add(syncKey, enteredFullName);
                                }
                                if (missingJobTitle)
                                {
                                    contactManager.JobTitleSync.Add(syncKey, "Missing entry\t" + enteredJobTitle);
                                }
                                else
                                {
                                    contactManager.JobTitleSync.Add(syncKey, enteredJobTitle);
                                }
                                if (missingPhone)
                                {
                                    contactManager.PhoneSync.Add(syncKey, "Missing entry\t" + enteredPhone);
                                }
                                else
                                {
                                    contactManager.PhoneSync.Add(syncKey, enteredPhone);
                                }
                                if (missingPhoneExt)
                                {
                                    contactManager.PhoneExtSync.Add(syncKey, "Missing entry\t" + enteredPhoneExt);
                                }
                                else
                                {
                                    contactManager.PhoneExtSync.Add(syncKey, enteredPhoneExt);
                                }
                                if (missingEmailAddress)
                                {
                                    contactManager.EmailSync.Add(syncKey, "Missing entry\t" + enteredEmailAddress);
                                }
                                else
                                {
                                    contactManager.EmailSync.Add(syncKey, enteredEmailAddress);
                                }
                                if (missingMobilePhone)
                                {
                                    contactManager.MobileSync.Add(syncKey, "Missing entry\t" + enteredMobilePhone);
                                }
                                else
                                {
                                    contactManager.MobileSync.Add(syncKey, enteredMobilePhone);
                                }
                                if (missingFaxNumber)
                                {
                                    contactManager.FaxSync.Add(syncKey, "Missing entry\t" + enteredFaxNumber);
                                }
                                else
                                {
                                    contactManager.FaxSync.Add(syncKey, enteredFaxNumber);
                                }
                                if (missingOtherPhone)
                                {
                                    contactManager.OtherSync.Add(syncKey, "Missing entry\t" + enteredOtherPhone);
                                }
                                else
                                {
                                    contactManager.OtherSync.Add(syncKey, enteredOtherPhone);
                                }

                                // Here LineRefSync holds only this record's own GUID, even when
                                // other local records share the Outlook GUID.
                                contactManager.OutlookIDSync.Add(syncKey, velnenixContact.VELNENIXOutlookGUID);
                                contactManager.LineRefSync.Add(syncKey, velnenixContact.ContactGUID);
                                contactManager.CompanySync.Add(syncKey, velnenixContact.CompanyName);
                                contactManager.Address1Sync.Add(syncKey, velnenixContact.BusinessAddress);
                                contactManager.Address2Sync.Add(syncKey, velnenixContact.BusinessAddress2);
                                contactManager.CitySync.Add(syncKey, velnenixContact.BusinessCity);
                                contactManager.StateSync.Add(syncKey, velnenixContact.BusinessState);
                                contactManager.ZipSync.Add(syncKey, velnenixContact.BusinessZip);

                                contactManager.UpdateFullName.Add(syncKey, true);
                                contactManager.UpdateJobTitle.Add(syncKey, true);
                                contactManager.UpdatePhone.Add(syncKey, true);
                                contactManager.UpdatePhoneExt.Add(syncKey, true);
                                contactManager.UpdateEmail.Add(syncKey, true);
                                contactManager.UpdateMobile.Add(syncKey, true);
                                contactManager.UpdateFax.Add(syncKey, true);
                                contactManager.UpdateOther.Add(syncKey, true);
                                contactManager.SkipSync.Add(syncKey, false);
                            }
                        }
                        else
                        {
                            // At least one field differs across the group, including the Outlook
                            // item when found. Each named field gets the tab-separated list of
                            // distinct values, and the other fields get the merged value.
                            syncKey++;
                            velnenixToOutlookConflictsToResolve++;
                            if (!entriesToReconcile.Contains("FullName"))
                            {
                                contactManager.FullNameSync.Add(syncKey, enteredFullName);
                            }
                            else
                            {
                                string entriesToAdd = EntriesToReconcile("FullName", matchingContacts);
                                contactManager.FullNameSync.Add(syncKey, entriesToAdd);
                            }
                            if (!entriesToReconcile.Contains("JobTitle"))
                            {
                                contactManager.JobTitleSync.Add(syncKey, enteredJobTitle);
                            }
                            else
                            {
                                string entriesToAdd = EntriesToReconcile("JobTitle", matchingContacts);
                                contactManager.JobTitleSync.Add(syncKey, entriesToAdd);
                            }
                            if (!entriesToReconcile.Contains("Phone"))
                            {
                                contactManager.PhoneSync.Add(syncKey, enteredPhone);
                            }
                            else
                            {
                                string entriesToAdd = EntriesToReconcile("Phone", matchingContacts);
                                contactManager.PhoneSync.Add(syncKey, entriesToAdd);
                            }
                            if (!entriesToReconcile.Contains("PhoneExt"))
                            {
                                contactManager.PhoneExtSync.Add(syncKey, enteredPhoneExt);
                            }
                            else
                            {
                                string entriesToAdd = EntriesToReconcile("PhoneExt", matchingContacts);
                                contactManager.PhoneExtSync.Add(syncKey, entriesToAdd);
                            }
                            if (!entriesToReconcile.Contains("EmailAddress"))
                            {
                                contactManager.EmailSync.Add(syncKey, enteredEmailAddress);
                            }
                            else
                            {
                                string entriesToAdd = EntriesToReconcile("EmailAddress", matchingContacts);
                                contactManager.EmailSync.Add(syncKey, entriesToAdd);
                            }
                            if (!entriesToReconcile.Contains("MobilePhone"))
                            {
                                contactManager.MobileSync.Add(syncKey, enteredMobilePhone);
                            }
                            else
                            {
                                string entriesToAdd = EntriesToReconcile("MobilePhone", matchingContacts);
                                contactManager.MobileSync.Add(syncKey, entriesToAdd);
                            }
                            if (!entriesToReconcile.Contains("FaxNumber"))
                            {
                                contactManager.FaxSync.Add(syncKey, enteredFaxNumber);
                            }
                            else
                            {
                                string entriesToAdd = EntriesToReconcile("FaxNumber", matchingContacts);
                                contactManager.FaxSync.Add(syncKey, entriesToAdd);
                            }
                            if (!entriesToReconcile.Contains("OtherPhone"))
                            {
                                contactManager.OtherSync.Add(syncKey, enteredOtherPhone);
                            }
                            else
                            {
                                string entriesToAdd = EntriesToReconcile("OtherPhone", matchingContacts);
                                contactManager.OtherSync.Add(syncKey, entriesToAdd);
                            }
                            contactManager.OutlookIDSync.Add(syncKey, velnenixContact.VELNENIXOutlookGUID);
                            contactManager.LineRefSync.Add(syncKey, velnenixContact.ContactGUID);
                            contactManager.CompanySync.Add(syncKey, velnenixContact.CompanyName);
                            contactManager.Address1Sync.Add(syncKey, velnenixContact.BusinessAddress);
                            contactManager.Address2Sync.Add(syncKey, velnenixContact.BusinessAddress2);
                            contactManager.CitySync.Add(syncKey, velnenixContact.BusinessCity);
                            contactManager.StateSync.Add(syncKey, velnenixContact.BusinessState);
                            contactManager.ZipSync.Add(syncKey, velnenixContact.BusinessZip);

                            contactManager.UpdateFullName.Add(syncKey, true);
                            contactManager.UpdateJobTitle.Add(syncKey, true);
                            contactManager.UpdatePhone.Add(syncKey, true);
                            contactManager.UpdatePhoneExt.Add(syncKey, true);
                            contactManager.UpdateEmail.Add(syncKey, true);
                            contactManager.UpdateMobile.Add(syncKey, true);
                            contactManager.UpdateFax.Add(syncKey, true);
                            contactManager.UpdateOther.Add(syncKey, true);
                            contactManager.SkipSync.Add(syncKey, false);
                        }

                        // Progress is only drawn for large runs, and only for records that reached
                        // this point rather than being skipped by the GUID check.
                        if (progressBar1.Visible)
                        {
                            // With 1,250 records counted out of 5,000 this gives 25. The cast
                            // drops any fraction, and the bar is only touched when the whole
                            // percentage changes.
                            compareOutlook = (int)((itemCounter / (double)velnenixContactsSync.Count) * 100);
                            if (progressBar1.Value != compareOutlook)
                            {
                                progressBar1.Value = compareOutlook;
                                // DoEvents lets a click on the cancel button be handled, which
                                // sets _cancelSync before the next record's check.
                                Application.DoEvents();
                                using (Font drawFont = new Font(Font, FontStyle.Regular))
                                {
                                    // Draws the status text directly onto the bar, near its
                                    // middle.
                                    progressBar1.CreateGraphics().DrawString(msg, drawFont, Brushes.Black, progPt);
                                }
                            }
                        }
                    }
                }
            }
            catch (COMException exc)
            {
                // Only COM errors are caught here; any other exception propagates after the
                // finally block. One specific error code sets declinedOutlookAccess, and every
                // other COM error sets cantConnectToOutlook.
                Log.Exception(exc, "", "");
                if (exc.ErrorCode == -2147467260)
                {
                    declinedOutlookAccess = true;
                }
                else
                {
                    cantConnectToOutlook = true;
                }
            }
            finally
            {
                // Runs after a normal finish, a cancel, the early return or an exception, so the
                // next run starts with a hidden, zeroed bar and the default cursor.
                progressBar1.Visible = false;
                progressBar1.Value = 0;
                btnCancel.Visible = false;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Tests with a linear scan of OutlookIDSync values whether any row already holds this
        /// Outlook GUID. Since this runs for every record, cost grows with records times rows.
        /// Comparison is exact and case-sensitive.
        /// </summary>
        private bool ContactExistsInSyncList(string velnenixOutlookID, ContactManager contactManager)
        {
            bool contactExistsInSyncList = false;
            foreach (KeyValuePair<int, string> contact in contactManager.OutlookIDSync)
            {
                if (contact.Value == velnenixOutlookID)
                {
                    contactExistsInSyncList = true;
                    break;
                }
            }
            return contactExistsInSyncList;
        }

        /// <summary>
        /// Returns the unprocessed records that share parentVELNENIXOutlookGUID, except one with
        /// both the parent's GUID and its directory. The list holds the original objects, so flags
        /// set through it change the records in contactsSync.
        /// </summary>
        private List<Contact> FindMatchingContactsExistingInOutlook(List<Contact> contactsSync,
            string parentContactGUID, string parentCompany, string parentVELNENIXOutlookGUID)
        {
            List<Contact> matchingContacts = new List<Contact>();

            foreach (Contact contact in contactsSync)
            {
                if (contact.ContactGUID != parentContactGUID || (contact.ContactGUID == parentContactGUID && contact.CompanyDirectory != parentCompany))
                {
                    // Records already flagged by an earlier group are left out, so one record is
                    // not pulled into two groups in the same pass.
                    if (!contact.IsProcessedForSync && contact.VELNENIXOutlookGUID == parentVELNENIXOutlookGUID)
                    {
                        Contact tempContact = new Contact();
                        tempContact = contact;
                        matchingContacts.Add(tempContact);
                    }
                }
            }

            return matchingContacts;
        }

        /// <summary>
        /// Flags as processed every record in contactsSync whose ContactGUID and CompanyDirectory
        /// both equal those of some match. This covers the matched objects themselves and any other
        /// entry with the same pair. Nothing is added or removed, so the ref list stays the same
        /// object.
        /// </summary>
        private void MarkContactsAsProcessed(List<Contact> matchingContacts, ref List<Contact> contactsSync)
        {
            foreach (Contact contact in matchingContacts)
            {
                string contactGUID = contact.ContactGUID;
                string company = contact.CompanyDirectory;
                foreach (Contact c in contactsSync)
                {
                    if (contactGUID == c.ContactGUID && company == c.CompanyDirectory)
                    {
                        c.IsProcessedForSync = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the distinct non-empty values of one field across the group as a tab-separated
        /// list ending in a tab, or an empty string when every value is blank. The field name is
        /// matched without regard to case; any other name leaves every entry empty and returns an
        /// empty string.
        /// </summary>
        private string EntriesToReconcile(string entryToReconcile, List<Contact> matchingContacts)
        {
            StringBuilder entriesToAdd = new StringBuilder();
            StringBuilder entriesToCompare = new StringBuilder();
            string entriesToReconcile;
            foreach (Contact contact in matchingContacts)
            {
                string entry = string.Empty;
                string entryToCompare = string.Empty;
                // Only the four phone-type fields fill entryToCompare. Those are de-duplicated on
                // their FormatPhoneWithOnlyNumbers form, and the first original spelling is kept.
                // Every other field is de-duplicated on the exact string.
                switch (entryToReconcile.ToUpper())
                {
                    case "FULLNAME":
                        entry = contact.FullName;
                        break;
                    case "JOBTITLE":
                        entry = contact.JobTitle;
                        break;
                    case "PHONE":
                        entry = contact.Phone;
                        entryToCompare = MBString.FormatPhoneWithOnlyNumbers(contact.Phone);
                        break;
                    case "PHONEEXT":
                        entry = contact.PhoneExt;
                        break;
                    case "EMAILADDRESS":
                        entry = contact.EmailAddress;
                        break;
                    case "MOBILEPHONE":
                        entry = contact.MobilePhone;
                        entryToCompare = MBString.FormatPhoneWithOnlyNumbers(contact.MobilePhone);
                        break;
                    case "FAXNUMBER":
                        entry = contact.FaxNumber;
                        entryToCompare = MBString.FormatPhoneWithOnlyNumbers(contact.FaxNumber);
                        break;
                    case "OTHERPHONE":
                        entry = contact.OtherPhone;
                        entryToCompare = MBString.FormatPhoneWithOnlyNumbers(contact.OtherPhone);
                        break;
                }
                // Blank values never enter the list, so a blank member does not appear as a
                // choice.
                if (entry.Length > 0)
                {
                    if (entryToCompare.Length > 0)
                    {
                        // Each stored key is wrapped in tabs so that one number cannot match
                        // inside a longer one. For example, "1234" is not found within
                        // "\t5551234\t".
                        if (!entriesToCompare.ToString().Contains('\t' + entryToCompare + '\t'))
                        {
                            entriesToCompare.Append('\t' + entryToCompare + '\t');
                            entriesToAdd.Append('\t' + entry + '\t');
                        }
                    }
                    else
                    {
                        // This branch also takes a phone value whose FormatPhoneWithOnlyNumbers
                        // form is empty, which is then de-duplicated by its exact text. Names
                        // differing only by case are both kept here, although
                        // AddToEntriesToReconcile treats them as equal.
                        if (!entriesToAdd.ToString().Contains('\t' + entry + '\t'))
                        {
                            entriesToAdd.Append('\t' + entry + '\t');
                        }
                    }
                }
            }
            // Tracing values "Ann" and "Bob": the builder holds "\tAnn\t\tBob\t". Dropping the
            // first character gives "Ann\t\tBob\t", and collapsing doubled tabs gives
            // "Ann\tBob\t".
            entriesToReconcile = entriesToAdd.ToString();
            if (entriesToReconcile.Length > 0)
            {
                entriesToReconcile = entriesToReconcile.Substring(1);
                entriesToReconcile = entriesToReconcile.Replace("\t\t", "\t");
            }
            return entriesToReconcile;
        }

        /// <summary>
        /// Merges a group field by field and lists the fields whose non-empty values disagree. The
        /// ref arguments receive, for each field, the last non-empty value in list order; a field
        /// blank in every member keeps the caller's empty string. The returned names are the exact
        /// strings callers test with Contains, each listed once, in the order first detected.
        /// </summary>
        private List<string> FindEntriesToReconcile(List<Contact> matchingContacts,
                                                    ref string enteredFullName,
                                                    ref string enteredJobTitle,
                                                    ref string enteredPhone,
                                                    ref string enteredPhoneExt,
                                                    ref string enteredEmailAddress,
                                                    ref string enteredMobilePhone,
                                                    ref string enteredFaxNumber,
                                                    ref string enteredOtherPhone)
        {
            List<string> entriesToReconcile = new List<string>();
            foreach (Contact contact in matchingContacts)
            {
                string checkFullName = contact.FullName;
                // Overwriting on every non-empty value is what makes list order decide the merged
                // value. Both callers rely on this by appending their lead record last.
                if (checkFullName.Length > 0) { enteredFullName = checkFullName; }
                string checkJobTitle = contact.JobTitle;
                if (checkJobTitle.Length > 0) { enteredJobTitle = checkJobTitle; }
                string checkPhone = contact.Phone;
                if (checkPhone.Length > 0) { enteredPhone = checkPhone; }
                string checkPhoneExt = contact.PhoneExt;
                if (checkPhoneExt.Length > 0) { enteredPhoneExt = checkPhoneExt; }
                string checkEmailAddress = contact.EmailAddress;
                if (checkEmailAddress.Length > 0) { enteredEmailAddress = checkEmailAddress; }
                string checkMobilePhone = contact.MobilePhone;
                if (checkMobilePhone.Length > 0) { enteredMobilePhone = checkMobilePhone; }
                string checkFaxNumber = contact.FaxNumber;
                if (checkFaxNumber.Length > 0) { enteredFaxNumber = checkFaxNumber; }
                string checkOtherPhone = contact.OtherPhone;
                if (checkOtherPhone.Length > 0) { enteredOtherPhone = checkOtherPhone; }
                // Compares each member's values with every member, including itself, so a group of
                // n records makes n × n passes over eight fields. Once a field is listed,
                // AddToEntriesToReconcile stops re-checking it.
                foreach (Contact matchingContact in matchingContacts)
                {
                    AddToEntriesToReconcile("FullName", matchingContact, checkFullName, ref entriesToReconcile);
                    AddToEntriesToReconcile("JobTitle", matchingContact, checkJobTitle, ref entriesToReconcile);
                    AddToEntriesToReconcile("Phone", matchingContact, checkPhone, ref entriesToReconcile);
                    AddToEntriesToReconcile("PhoneExt", matchingContact, checkPhoneExt, ref entriesToReconcile);
                    AddToEntriesToReconcile("EmailAddress", matchingContact, checkEmailAddress, ref entriesToReconcile);
                    AddToEntriesToReconcile("MobilePhone", matchingContact, checkMobilePhone, ref entriesToReconcile);
                    AddToEntriesToReconcile("FaxNumber", matchingContact, checkFaxNumber, ref entriesToReconcile);
                    AddToEntriesToReconcile("OtherPhone", matchingContact, checkOtherPhone, ref entriesToReconcile);
                }
            }
            return entriesToReconcile;
        }

        /// <summary>
        /// Adds entryField to the list when compare and the checked contact's value are both
        /// non-empty and unequal. A blank on either side never counts as a conflict; the
        /// missing-value check in BuildSyncToOutlook covers that case. Unknown field names leave
        /// entryToCheck empty and add nothing.
        /// </summary>
        private void AddToEntriesToReconcile(string entryField, Contact checkContact, string compare, ref List<string> entriesToReconcile)
        {
            // Skipping a listed field keeps each name in the list only once, and avoids the
            // normalising work on later calls.
            if (!entriesToReconcile.Contains(entryField) && compare.Length > 0)
            {
                string entryToCheck = string.Empty;
                switch (entryField.ToUpper())
                {
                    case "FULLNAME":
                        // Names and job titles are compared after upper-casing, so "ann lee" and
                        // "Ann Lee" do not conflict.
                        compare = compare.ToUpper();
                        entryToCheck = checkContact.FullName.ToUpper();
                        break;
                    case "JOBTITLE":
                        compare = compare.ToUpper();
                        entryToCheck = checkContact.JobTitle.ToUpper();
                        break;
                    case "PHONE":
                        entryToCheck = MBString.FormatPhoneWithOnlyNumbers(checkContact.Phone);
                        compare = MBString.FormatPhoneWithOnlyNumbers(compare);
                        break;
                    case "PHONEEXT":
                        // Extension and email are compared exactly, so a difference in case alone
                        // counts as a conflict.
                        entryToCheck = checkContact.PhoneExt;
                        break;
                    case "EMAILADDRESS":
                        entryToCheck = checkContact.EmailAddress;
                        break;
                    case "MOBILEPHONE":
                        entryToCheck = MBString.FormatPhoneWithOnlyNumbers(checkContact.MobilePhone);
                        compare = MBString.FormatPhoneWithOnlyNumbers(compare);
                        break;
                    case "FAXNUMBER":
                        entryToCheck = MBString.FormatPhoneWithOnlyNumbers(checkContact.FaxNumber);
                        compare = MBString.FormatPhoneWithOnlyNumbers(compare);
                        break;
                    case "OTHERPHONE":
                        entryToCheck = MBString.FormatPhoneWithOnlyNumbers(checkContact.OtherPhone);
                        compare = MBString.FormatPhoneWithOnlyNumbers(compare);
                        break;
                }
                // The phone-type fields are compared on their FormatPhoneWithOnlyNumbers forms, so
                // two spellings that function reduces to the same string do not conflict.
                if (entryToCheck.Length > 0 && compare != entryToCheck)
                {
                    entriesToReconcile.Add(entryField);
                }
            }
        }

        /// <summary>
        /// Returns the LineRefSync values of rows where some tab-separated piece of the phone, fax,
        /// mobile or other-phone value fails IsValidUSPhoneFormat. Each value is followed by a tab
        /// and added once. Only multi-value rows are checked: conflict lists and "Missing entry"
        /// rows. A single stored value is never tested here.
        /// </summary>
        private string PhoneNumberFormatConflictLineGUIDS(ContactManager contactManager)
        {
            StringBuilder conflictLineGUIDS = new StringBuilder();
            string lineGUID = string.Empty;

            // PhoneSync is scanned first, then FaxSync, MobileSync and OtherSync, so the result
            // lists rows in that order of first detection.
            foreach (KeyValuePair<int, string> phone in contactManager.PhoneSync)
            {
                // A value with no tab holds one merged number and is passed over, even when that
                // number would fail the format check.
                if (phone.Value.Contains("\t"))
                {
                    string phones = phone.Value;
                    while (phones.Length > 0)
                    {
                        // Str_Nxt_Stx takes phones by ref. The loop ends only because each call
                        // shortens phones until it is empty.
                        string phoneChecked = MBString.Str_Nxt_Stx(ref phones, "\t");
                        if (!IsValidUSPhoneFormat(phoneChecked))
                        {
                            // This lookup expects every PhoneSync key to exist in LineRefSync.
                            // Both Build methods write LineRefSync for every row they create.
                            lineGUID = contactManager.LineRefSync[phone.Key];
                            if (!conflictLineGUIDS.ToString().Contains(lineGUID + '\t'))
                            {
                                // A merged add row's LineRefSync value already ends in a tab, so
                                // appending one more gives, for example, "A\tB\t\t". The Contains
                                // test de-duplicates on that same string.
                                conflictLineGUIDS.Append(lineGUID + '\t');
                            }
                        }
                    }
                }
            }
            // The same check as for PhoneSync; a row already listed through its phone is not
            // appended again.
            foreach (KeyValuePair<int, string> fax in contactManager.FaxSync)
            {
                if (fax.Value.Contains("\t"))
                {
                    string faxes = fax.Value;
                    while (faxes.Length > 0)
                    {
                        string faxChecked = MBString.Str_Nxt_Stx(ref faxes, "\t");
                        if (!IsValidUSPhoneFormat(faxChecked))
                        {
                            lineGUID = contactManager.LineRefSync[fax.Key];
                            if (!conflictLineGUIDS.ToString().Contains(lineGUID + '\t'))
                            {
                                conflictLineGUIDS.Append(lineGUID + '\t');
                            }
                        }
                    }
                }
            }
            foreach (KeyValuePair<int, string> mobile in contactManager.MobileSync)
            {
                if (mobile.Value.Contains("\t"))
                {
                    string mobilePhones = mobile.Value;
                    while (mobilePhones.Length > 0)
                    {
                        string mobileChecked = MBString.Str_Nxt_Stx(ref mobilePhones, "\t");
                        if (!IsValidUSPhoneFormat(mobileChecked))
                        {
                            lineGUID = contactManager.LineRefSync[mobile.Key];
                            if (!conflictLineGUIDS.ToString().Contains(lineGUID + '\t'))
                            {
                                conflictLineGUIDS.Append(lineGUID + '\t');
                            }
                        }
                    }
                }
            }
            foreach (KeyValuePair<int, string> other in contactManager.OtherSync)
            {
                if (other.Value.Contains("\t"))
                {
                    string otherPhones = other.Value;
                    while (otherPhones.Length > 0)
                    {
                        string otherChecked = MBString.Str_Nxt_Stx(ref otherPhones, "\t");
                        if (!IsValidUSPhoneFormat(otherChecked))
                        {
                            lineGUID = contactManager.LineRefSync[other.Key];
                            if (!conflictLineGUIDS.ToString().Contains(lineGUID + '\t'))
                            {
                                conflictLineGUIDS.Append(lineGUID + '\t');
                            }
                        }
                    }
                }
            }
            // The result is empty when no multi-value row holds a piece failing the format check.
            return conflictLineGUIDS.ToString();
        }
    }
}
