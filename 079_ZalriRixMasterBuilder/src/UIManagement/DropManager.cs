/*
 * Keeps an in-memory list of attachment files for one owner and parent record, filled by
 * drag-and-drop of files, links and mail items, and writes those changes to the attachment tables
 * inside a caller's transaction. SetEffect is called during drag-over and records DropEffect,
 * which StoreFiles checks first, so StoreFiles returns false unless SetEffect accepted the drag.
 * Populate or UpdateParentOwner set the owner and parent keys and their original values. Save
 * compares the keys with those originals to move existing header rows, then inserts, updates or
 * deletes each entry according to its IsDelete, IsEdit and RecordNumber. ClearAll runs after a
 * save or delete and on Dispose, deleting temp files and scan folders and resetting all state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.Interfaces.Common;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
    internal partial class DropManager : IDisposable
    {
        #region Properties
        /// <summary>
        /// Every attachment known for the current record, including ones flagged IsDelete; Remove
        /// only flags entries, so they stay here until ClearAll replaces the list.
        /// </summary>
        public List<AttachmentFile> AttachedRecords { get; set; }
        /// <summary>
        /// Entries that Remove flagged for deletion; the same objects also stay in AttachedRecords.
        /// </summary>
        public List<AttachmentFile> RemovedRecords { get; set; }
        /// <summary>
        /// Set by SetEffect during drag-over; StoreFiles refuses the drop while this is None.
        /// </summary>
        public DragDropEffects DropEffect { get; set; }
        public string ParentTable { get; set; }
        public decimal ParentRecord { get; set; }
        /// <summary>
        /// Snapshot taken by UpdateParentOwner; when both originals are above zero and either
        /// current key differs, Save rewrites the existing header rows to the current keys.
        /// </summary>
        public decimal OriginalParentRecord { get; set; }

        public string OwnerTable { get; set; }
        public decimal OwnerRecord { get; set; }
        public decimal OriginalOwnerRecord { get; set; }
        public string OwnerRecordTransNumber { get; set; }
        /// <summary>
        /// Used to look up copy and link permissions and to build attachment folder paths; Populate
        /// fills it from table metadata when it is passed empty.
        /// </summary>
        public string CommonNameOfOwnerTable { get; set; }

        public string ErrorMessage { get; set; }
        /// <summary>
        /// Dirty flag, raised by edits and removals and by AddAttachmentFile when isNew is true,
        /// and lowered only by ClearAll.
        /// </summary>
        public bool Changes { get; set; }
        /// <summary>
        /// While true, SetEffect rejects drops unless the caller says the drop is on the
        /// attachments form, and StoreFiles skips the Files Attached notice.
        /// </summary>
        public bool IsAttachmentsFormActive { get; set; }
        public bool IsEmailFormAttachmentSelection { get; set; }

        /// <summary>
        /// ClearAll deletes each folder listed here recursively and then empties the list.
        /// </summary>
        public List<string> UniqueScanFolders { get; set; }
        #endregion

        public DropManager()
        {
            AttachedRecords = new List<AttachmentFile>();
            RemovedRecords = new List<AttachmentFile>();
            UniqueScanFolders = new List<string>();
            IsAttachmentsFormActive = false;
            Changes = false;
        }

        /// <summary>
        /// Entries with an empty Target are ignored. Changes is only ever raised here, so adding an
        /// existing attachment (isNew false) after a new one keeps the record dirty.
        /// </summary>
        internal void AddAttachmentFile(AttachmentFile attachment, bool isNew, bool isChild)
        {
            if (attachment.Target.Length > 0)
            {
                // Child entries are ignored by HasUndeletedItems.
                attachment.IsChild = isChild;
                AttachedRecords.Add(attachment);
                if (!Changes)
                    Changes = isNew;
            }
        }

        /// <summary>
        /// Looks the entry up by its company-relative path and marks it so Save updates only its
        /// description; an unknown path does nothing.
        /// </summary>
        internal void EditAttachment(string path, string description)
        {
            AttachmentFile target = FindAttachmentByPath(path);
            if (target != null)
            {
                target.Description = description;
                target.IsEdit = true;
                Changes = true;
            }
        }

        /// <summary>
        /// FindAttachmentByPath returns the first matching entry, so the result reflects that
        /// entry's IsDelete flag.
        /// </summary>
        internal bool CollectionContainsFile(string path)
        {
            AttachmentFile target = FindAttachmentByPath(path);

            return (target != null && target.IsDelete == false);
        }

        /// <summary>
        /// Searches RemovedRecords rather than AttachedRecords; any match counts, whatever its
        /// flags.
        /// </summary>
        internal bool TargetTaggedForRemoval(string path)
        {
            AttachmentFile target = FindAttachmentByPath(RemovedRecords, path);

            return target != null;
        }

        /// <summary>
        /// Only an entry not yet flagged IsDelete is matched, so removing the same path twice does
        /// not add it to RemovedRecords twice.
        /// </summary>
        internal void Remove(string path)
        {
            AttachmentFile target = FindOpenAttachmentByPath(AttachedRecords, path);
            if (target != null)
            {
                target.IsDelete = true;
                RemovedRecords.Add(target);
                Changes = true;
            }
        }

        private AttachmentFile FindAttachmentByPath(string path)
        {
            return FindAttachmentByPath(AttachedRecords, path);
        }

        /// <summary>
        /// Unlike FindOpenAttachmentByPath, only the search path is stripped of the company folder;
        /// each stored Target is compared exactly as held.
        /// </summary>
        private AttachmentFile FindAttachmentByPath(List<AttachmentFile> records, string path)
        {
            path = RemoveCompanyFromDataPath(path);

            foreach (AttachmentFile attachment in records)
            {
                if (attachment.Target == path)
                {
                    return attachment;
                }
            }
            return null;
        }

        /// <summary>
        /// Strips the company folder from both sides before comparing and skips entries already
        /// flagged IsDelete.
        /// </summary>
        private AttachmentFile FindOpenAttachmentByPath(List<AttachmentFile> records, string path)
        {
            path = RemoveCompanyFromDataPath(path);

            foreach (AttachmentFile attachment in records)
            {
                if (RemoveCompanyFromDataPath(attachment.Target) == path && attachment.IsDelete == false)
                {
                    return attachment;
                }
            }
            return null;
        }

        /// <summary>
        /// Cuts the CompanyDataFolderUNC prefix off paths that contain its Attachments folder, e.g.
        /// with that folder as \\srv\co\, \\srv\co\Attachments\T\a.pdf becomes Attachments\T\a.pdf;
        /// any other path comes back unchanged.
        /// </summary>
        internal string RemoveCompanyFromDataPath(string path)
        {
            string dataFolder = Path.Combine(PathHelper.CompanyDataFolderUNC, "Attachments");
            if (path.Contains(dataFolder))
            {
                return path.Substring(PathHelper.CompanyDataFolderUNC.Length);
            }
            else
            {
                return path;
            }
        }

        /// <summary>
        /// Ignores entries flagged IsDelete and child entries; it stops at the first remaining
        /// entry and returns false for an empty list.
        /// </summary>
        internal bool HasUndeletedItems()
        {
            bool hasItems = false;
            foreach (AttachmentFile attachment in AttachedRecords)
            {
                if (attachment.IsDelete == false && attachment.IsChild == false)
                {
                    hasItems = true;
                    break;
                }
            }
            return hasItems;
        }

        #region Save after any Add/Delete/Update

        /// <summary>
        /// With tracked entries, deletes the rows and folder of each one already saved
        /// (RecordNumber above zero), whatever its flags. With none loaded, it deletes all
        /// attachments of OwnerTable and OwnerRecord through AttachmentsManager instead. Unsaved
        /// entries are left to ClearAll, which removes their temp files.
        /// </summary>
        internal void DeleteAttachments(Transaction transaction)
        {
            if (AttachedRecords.Count > 0)
            {
                foreach (AttachmentFile file in AttachedRecords)
                {
                    if (file.RecordNumber > 0)
                    {
                        RemoveAttachments(transaction, file);
                    }
                }
            }
            else
            {
                AttachmentsManager.DeleteAttachments(transaction, OwnerTable, OwnerRecord);
            }
            ClearAll();
        }

        /// <summary>
        /// Header rows are moved before the per-file loop so that existing rows carry the new keys,
        /// matching new rows, which SaveAttachments writes with the current keys.
        /// </summary>
        internal void Save(Transaction transaction)
        {
            // Both originals must be above zero, so a record whose keys were still 0 when loaded
            // skips the move.
            if (OriginalParentRecord > 0 && OriginalOwnerRecord > 0)
            {
                if (ParentRecord != OriginalParentRecord || OwnerRecord != OriginalOwnerRecord)
                {
                    UpdateHeaderRecords(transaction);
                }
            }

            foreach (AttachmentFile file in AttachedRecords)
            {
                // Order of checks matters: an entry that is both edited and deleted is deleted,
                // and a deleted entry that was never saved only loses its temp copy.
                if (file.IsDelete)
                {
                    //deleted before save
                    if (file.RecordNumber > 0)
                    {
                        RemoveAttachments(transaction, file);
                    }
                    else
                    {
                        RemoveTempFile(file.Target);
                    }
                }
                else if (file.IsEdit)
                {
                    UpdateAttachments(transaction, file);
                }
                else
                {
                    // SaveAttachments skips entries already saved (RecordNumber above zero), so
                    // unchanged loaded attachments reach this branch and are skipped there.
                    SaveAttachments(transaction, file);
                }
            }
            // ClearAll also resets the keys and originals, so the manager must be populated again
            // before the next save.
            ClearAll();
        }

        /// <summary>
        /// Finds the header rows still keyed to the original owner and parent, then sets tblrec and
        /// prnrec on each to the current OwnerRecord and ParentRecord.
        /// </summary>
        private void UpdateHeaderRecords(Transaction transaction)
        {
            string RecordNumberColumnName = "recnum";
            // Single quotes in the table names are doubled before being placed in the query text.
            string query = @"Select " + RecordNumberColumnName + @"  from atchmt where tblnme = '" + (OwnerTable ?? "").Replace("'", "''") + " ' And atchmt.tblrec = " + OriginalOwnerRecord.ToString() + " And atchmt.prntbl = '" + (ParentTable ?? "").Replace("'", "''") + " ' And atchmt.prnrec = " + OriginalParentRecord.ToString() + "";

            string[] strTargetValues = new string[2];

            List<string> recordNumbers = new List<string>();

            RowData rowdata = MiddleMan.ReadData(transaction, query);

            List<string> fieldDataList = rowdata.GetFieldData();

            if (fieldDataList.Count > 0)
            {
                foreach (string fieldData in fieldDataList)
                {
                    // Each row's field data is split into an array, and the record number is read
                    // from index 1, so each row must yield at least two values.
                    strTargetValues = MBString.ConvertToStringArray(fieldData);

                    recordNumbers.Add(strTargetValues[1]);
                }
            }

            foreach (string item in recordNumbers)
            {
                // Field names and values are tab-separated in matching order: tblrec gets
                // OwnerRecord and prnrec gets ParentRecord, on the row whose recnum equals item.
                MiddleMan.IsUpdatedField(transaction, "atchmt", "tblrec\tprnrec", OwnerRecord.ToString() + "\t" + ParentRecord.ToString(), item, RecordNumberColumnName, false);
            }
        }

        /// <summary>
        /// An edited entry that was never saved (RecordNumber 0) is inserted instead, with its new
        /// description already set.
        /// </summary>
        private void UpdateAttachments(Transaction transaction, AttachmentFile file)
        {
            if(file.RecordNumber == 0)
            {
                SaveAttachments(transaction, file);
                return;
            }

            UpdateAttachmentDetails(transaction, file);
        }

        private void UpdateAttachmentDetails(Transaction transaction, AttachmentFile file)
        {
            // Only the description column of the detail row changes; the target and the header row
            // are left as they are.
            MiddleMan.IsUpdatedField(transaction, "attdtl", "dscrpt", file.Description, file.RecordNumber.ToString(), "recnum", false);
        }

        /// <summary>
        /// Changes only the current keys and keeps the originals, so the next Save sees the
        /// difference and moves existing header rows.
        /// </summary>
        internal void UpdateAttachments(decimal parentRecord, decimal ownerRecord)
        {
            this.ParentRecord = parentRecord;
            this.OwnerRecord = ownerRecord;
        }

        /// <summary>
        /// Inserts one atchmt header row and one attdtl detail row per entry. Entries already
        /// saved, flagged deleted or with an empty Target are skipped. A copy entry is first copied
        /// into the attachments folder, and if that copy fails nothing is inserted for it.
        /// </summary>
        private void SaveAttachments(Transaction transaction, AttachmentFile file)
        {
            if (file.RecordNumber > 0 || file.IsDelete || file.Target.Length == 0)
                return;

            if (file.IsCopy)
            {
                if (!SaveCopyOfAttachmentFile(ref file))
                    return;
            }
            // A target under the company data folder is stored with that folder's prefix cut off,
            // which RemoveAttachedDirectory later recognises by its leading Attachments.
            if (file.Target.Contains(PathHelper.CompanyDataFolderUNC))
            {
                file.Target = file.Target.Substring(PathHelper.CompanyDataFolderUNC.Length);
            }
                //Add the header record
            List<RecordDataInfo> header = new List<RecordDataInfo>();
            header.Add(new RecordDataInfo("tblnme", OwnerTable));
            header.Add(new RecordDataInfo("tblrec", OwnerRecord.ToString()));
            header.Add(new RecordDataInfo("prntbl", ParentTable));
            header.Add(new RecordDataInfo("prnrec", ParentRecord.ToString()));
            string idRef;
            // The new header's record number and idRef are written into the detail row to link it
            // to that header.
            decimal recNum = MiddleMan.AddNewParentRecord(transaction, "atchmt", header, out idRef);
            //Add the associated detail records           
            List<RecordDataInfo> items = new List<RecordDataInfo>();
            items.Add(new RecordDataInfo("_idref", idRef));
            items.Add(new RecordDataInfo("recnum", recNum.ToString()));
            items.Add(new RecordDataInfo("target", @file.Target));
            items.Add(new RecordDataInfo("dscrpt", @file.Description));
            items.Add(new RecordDataInfo("attusr", @file.AttachedBy));
            items.Add(new RecordDataInfo("attdte", @file.AttachedDate));
            MiddleMan.AddNewChildRecord(transaction, "attdtl", items);
        }

        /// <summary>
        /// Copies the file into the attachments folder built for this table. If the copy fails, the
        /// error is logged and false is returned, leaving the temp source and Target as they were.
        /// </summary>
        internal bool SaveCopyOfAttachmentFile(ref AttachmentFile attachment)
        {
            string target = "";
            try
            {
                string relativeName;
                target = FileIO.BuildTargetPath(Path.GetFileName(attachment.Target), ParentTable, CommonNameOfOwnerTable, true, out relativeName);
                // File.Copy without an overwrite flag throws if the destination exists; that is
                // caught below and returns false.
                File.Copy(attachment.Target, target);
                if (attachment.IsReadOnly)
                    File.SetAttributes(target, FileAttributes.ReadOnly);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "","");
                return false;
            }
            // The temp source is deleted only after a successful copy. Target then holds the full
            // destination path, which SaveAttachments shortens.
            RemoveTempFile(attachment.Target);
            attachment.Target = target;
            return true;
        }

        /// <summary>
        /// Deletes only files inside the SQL temp folder, so linked files elsewhere on disk are
        /// left alone.
        /// </summary>
        private void RemoveTempFile(string file)
        {
            if (file.Contains(PathHelper.TempFileFolderSQL))
                MBFile.Fil_Kil_Fle(file);
        }

        /// <summary>
        /// Deletes the temp-folder copies of every tracked and removed entry first, because once
        /// the lists are replaced nothing refers to them.
        /// </summary>
        internal void ClearAll()
        {
            foreach (AttachmentFile file in AttachedRecords)
            {
                this.RemoveTempFile(file.Target);
            }
            foreach (AttachmentFile file in RemovedRecords)
            {
                this.RemoveTempFile(file.Target);
            }
            foreach (string folder in UniqueScanFolders)
            {
                FileIO.DeleteRecursiveFolder(folder);
            }
            AttachedRecords = new List<AttachmentFile>();
            RemovedRecords = new List<AttachmentFile>();
            UniqueScanFolders = new List<string>();
            ParentRecord = 0;
            OwnerRecord = 0;
            OriginalOwnerRecord = 0;
            OriginalParentRecord = 0;
            OwnerRecordTransNumber = "";
            Changes = false;
        }

        #endregion

        /// <summary>
        /// Case-insensitive comparison of the two table names; both tables must be set, for example
        /// by Populate, before this is read.
        /// </summary>
        internal bool OwnerEqualsParent
        {
            get {  return OwnerTable.ToLower() == this.ParentTable.ToLower();  }
        }

        internal void SetEffect(ref DragEventArgs e)
        {
            SetEffect(ref e, false);     //false means we are not checking for drop on attachmentsform 
        }

        /// <summary>
        /// Accepts a drag only when the attachments form is inactive or the drop is on that form,
        /// and only for file-drop or FileGroupDescriptor data. Otherwise both DropEffect and the
        /// event's effect become None, and StoreFiles then returns false.
        /// </summary>
        internal void SetEffect(ref DragEventArgs e, bool isOnAttachmentsForm)  //true means we are checking for drop on attachmentsform
        {
            if (IsAttachmentsFormActive == false || isOnAttachmentsForm == true)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent("FileGroupDescriptor"))
                {
                    this.DropEffect = DragDropEffects.Copy;
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }

            this.DropEffect = DragDropEffects.None;
            e.Effect = DragDropEffects.None;
        }

        #region drag handling
        internal bool StoreFiles(DragEventArgs e)
        {
            bool storedFiles;
            return StoreFiles(e, true, out storedFiles);
        }

        /// <summary>
        /// Handles two sources: a file-drop list of paths, and a FileGroupDescriptor stream holding
        /// a URL, mail items or raw file contents. Each new file is added as a copy when copying is
        /// allowed and the attachments folder is writable, otherwise as a link when linking is
        /// allowed. If neither is allowed the method returns false at once. Exceptions are logged
        /// into ErrorMessage, and entries added before the failure stay.
        /// </summary>
        internal bool StoreFiles(DragEventArgs e, bool showUnableToAttachMessage, out bool hasSupressedMessage)
        {
            bool filesStoredValid = false;
            hasSupressedMessage = false;
            string failedToAttachMessage = "Unable to attach file(s) to this record. Either your administrator has restricted attachments for this window or the program cannot write to the Attachments folder.";

            if (this.DropEffect == DragDropEffects.None)
                return false;

            try
            {
                //Dragging from windows explorer
                if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
                {
                    string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);
                    // One folder anywhere in the selection rejects the whole drop before any file
                    // is added.
                    if (FolderWasDropped(fileNames))
                    {
                        MBMessageBox.mbMsgBox(fileNames[0] + " is a folder. If you would like to attach all of the files contained within this folder then open the folder, select all the files and drag the group of files.");
                        return false;
                    }
                                       
                    foreach (string file in fileNames)
                    {
                        // convert the path to a UNC path where possible
                        bool isMappedDriveFolder = false;
                        // Duplicate checks and stored targets use the converted path, not the path
                        // as dropped.
                        string path = PathUtils.ConvertAttachmentPathToUNC(file, ref isMappedDriveFolder);
                        // check whether path is In Removable Media
                        bool isRemovableDrive = PathUtils.IsPathToRemovableMedia(file);
                        // get name only for file
                        string name = Path.GetFileName(file);

                        if (CollectionContainsFile(path) == false)
                        {
                            bool isAllowedToCopyFiles, isAllowedToLinkFiles;
                            FileAttachmentSettings.IsAllowedToCopyOrLinkFiles(CommonNameOfOwnerTable, out isAllowedToCopyFiles, out isAllowedToLinkFiles);
                            // Copying is chosen over linking when both are allowed and the folder
                            // is writable.
                            if (isAllowedToCopyFiles && FileIO.CanCopyFileToAttachmentsFolder(ParentTable, CommonNameOfOwnerTable))
                            {
                                AddAttachmentFile(new AttachmentFile(path, name, true, true), true, false);
                                filesStoredValid = filesStoredValid || true;
                            }
                            else if (isAllowedToLinkFiles)
                            {
                                AddAttachmentFile(new AttachmentFile(path, name, false, false), true, false);
                                filesStoredValid = filesStoredValid || true;
                            }
                            else
                            {
                                if (showUnableToAttachMessage)
                                    MBMessageBox.mbMsgBox(failedToAttachMessage);
                                else
                                    hasSupressedMessage = true;
                                // Returning here drops the rest of the files, but entries added in
                                // earlier iterations stay in AttachedRecords and no notice is
                                // shown.
                                return false;
                            }
                        }
                        else
                        {
                            // A duplicate is reported and skipped, and the loop goes on with the
                            // next file.
                            MBMessageBox.mbMsgBox("A file with the path: " + path + " already exists in the list.");
                        }
                    }
                }

                //Dragging from outlook - email
                else if (e.Data.GetDataPresent("FileGroupDescriptor") == true)
                {
                    StringBuilder fileName = new StringBuilder("");
                    string messageName;
                    using (Stream fileStream = (Stream)e.Data.GetData("FileGroupDescriptor"))
                    {
                        byte[] group = new byte[512];
                        fileStream.Read(group, 0, 512);
                        // The name is built from single-byte characters up to the first zero byte.
                        for (int i = 76; group[i] != 0; i++)
                            fileName.Append(Convert.ToChar(group[i]));
                        fileStream.Close();
                    }

                    messageName = Path.GetFileName(fileName.ToString());

                    // A .url entry becomes a link whose target is the URL, read byte by byte up to
                    // the first zero; its description drops the four-character extension, e.g.
                    // Site.url becomes Site.
                    if (messageName.ToLower().EndsWith(".url"))
                    {
                        byte[] url_b = GetData("UniformResourceLocator", e);
                        string url = "";

                        foreach (byte b in url_b)
                        {
                            if (b == 0)
                                break;

                            char b_ = Convert.ToChar(b); url += b_.ToString();
                        }

                        if (CollectionContainsFile(url) == false)
                        {
                            AddAttachmentFile(new AttachmentFile(url, messageName.Substring(0, messageName.Length - 4), false, false), true, false); filesStoredValid = filesStoredValid || true;
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("A file with the URL: " + url + " already exists in the list.");
                        }
                    }
                    else
                    {
                        // Mail items and dropped contents are written into the SQL temp folder, so
                        // RemoveTempFile and ClearAll can delete them later.
                        string filePath = Path.Combine(PathHelper.TempFileFolderSQL, messageName);

                        if (messageName.EndsWith(".msg"))
                        {   //Drag and Drop of Outlook Item

                            Microsoft.Office.Interop.Outlook.ApplicationClass outlookApplication = new Microsoft.Office.Interop.Outlook.ApplicationClass();
                            Microsoft.Office.Interop.Outlook.Selection selectedItems = outlookApplication.ActiveExplorer().Selection;

                            // Every mail item selected in the active explorer is saved under its
                            // cleaned subject; filePath ends as the last one saved, and only that
                            // path is attached below.
                            foreach (Microsoft.Office.Interop.Outlook.MailItem selectedItem in selectedItems)
                            {
                                messageName = GetMessageName(selectedItem.Subject.ToString());
                                filePath = Path.Combine(PathHelper.TempFileFolderSQL, messageName);
                                selectedItem.SaveAs(filePath, Microsoft.Office.Interop.Outlook.OlSaveAsType.olMSG);
                            }

                        }
                        else
                        {   //Drag and Drop of file contents in the drop zone
                            // The whole content block is read into memory and written over any
                            // existing temp file of the same name, because FileMode.Create
                            // truncates it.
                            byte[] fileContents = GetData("FileContents", e);

                            using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
                            {
                                fileStream.Write(fileContents, 0, fileContents.Length);
                                fileStream.Close();
                            }

                        }


                        // Copies the temp file into the attachments folder when allowed; otherwise
                        // the user saves it somewhere chosen and the saved copy is linked.
                        if (CollectionContainsFile(filePath) == false)
                        {
                            bool isAllowedToCopyFiles, isAllowedToLinkFiles;
                            FileAttachmentSettings.IsAllowedToCopyOrLinkFiles(CommonNameOfOwnerTable, out isAllowedToCopyFiles, out isAllowedToLinkFiles);
                            if (isAllowedToCopyFiles && FileIO.CanCopyFileToAttachmentsFolder(ParentTable, CommonNameOfOwnerTable))
                            {
                                AddAttachmentFile(new AttachmentFile(filePath, messageName, true, true), true, false); filesStoredValid = filesStoredValid || true;
                            }
                            else
                            {
                                if (isAllowedToLinkFiles)
                                {
                                    // Example: for report.pdf, ext is *.pdf and the filter is
                                    // (*.pdf)|*.pdf, which limits the save dialog to that
                                    // extension.
                                    string ext = "*" + Path.GetExtension(filePath);
                                    string extFilter = "(" + ext + ")|" + ext;
                                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        // The dialog opens in the user's remembered drag-and-drop
                                        // folder, and the chosen folder is stored back afterwards.
                                        string targetFolder = UserFileSystemDefaults.GetUsersDefaultFolderForDragDropAttachment(connection, GlobalConstants.CurUsr);

                                        string destination = FileIO.Fil_Fle_Nme_SaveFileDialog(ext, extFilter, targetFolder, "Save the file", Path.GetFileName(filePath));
                                        // An empty destination, as from a cancelled dialog, adds
                                        // nothing and leaves filesStoredValid unchanged.
                                        if (destination.Length > 0)
                                        {
                                            try
                                            {
                                                FileIO.Copy(filePath, destination);
                                            }
                                            catch
                                            {
                                            }
                                            UserFileSystemDefaults.SaveUsersFolderForDragDropAttachment(connection, GlobalConstants.CurUsr, Path.GetDirectoryName(destination));
                                            AddAttachmentFile(new AttachmentFile(destination, messageName, false, false), true, false); filesStoredValid = filesStoredValid || true;
                                        }
                                    }
                                }
                                else
                                {
                                    if (showUnableToAttachMessage)
                                        MBMessageBox.mbMsgBox(failedToAttachMessage);
                                    else
                                        hasSupressedMessage = true;
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("A file with the path: " + filePath + " already exists in the list.");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Sage.Diagnostics.Log.Exception(exception, "","");
                this.ErrorMessage = exception.Message;
            }

            // The notice appears only when at least one entry was stored and the attachments form
            // is not active.
            if (filesStoredValid && IsAttachmentsFormActive == false)
                ShowNotice();

            return filesStoredValid;
        }

        /// <summary>
        /// Shows a small pale yellow form reading Files Attached near the cursor and holds the
        /// thread in a loop for about 0.6 seconds, since 6,000,000 DateTime ticks of 100 ns each is
        /// 0.6 s, then closes it.
        /// </summary>
        private void ShowNotice()
        {
            using (Form form = new Form())
            {
                form.ControlBox = false;
                form.BackColor = Color.PaleGoldenrod;
                form.Width = 95; form.Height = 22;

                using (Graphics graphics = form.CreateGraphics())
                {
                    form.Activate();

                    // Placed 35 pixels above and 50 pixels left of the cursor, which roughly
                    // centres the 95-pixel-wide form on it.
                    form.Top = Cursor.Position.Y - 35;
                    form.Left = Cursor.Position.X - 50;
                    form.Show();

                    using (SolidBrush brush = new SolidBrush(Color.Black))
                    {
                        using (Font font = new Font("Arial", 10))
                        {
                            graphics.DrawString("Files Attached", font, brush, new Point(7, 2));
                        }
                    }

                    long start = DateTime.Now.Ticks;
                    long current = 0;
                    while ((DateTime.Now.Ticks - start) < 6000000L)
                    {
                        current = DateTime.Now.Ticks - start;
                    }
                }
                form.Close();
            }
        }

        /// <summary>
        /// Example: subject Re: Q1/Q2 becomes Re Q1Q2.msg; an empty subject gives just .msg.
        /// </summary>
        private string GetMessageName(string name)
        {
            // remove path invalid characters
            char[] charge = Path.GetInvalidFileNameChars();
            foreach (char c in charge)
            {
                name = name.Replace(c.ToString(), string.Empty);
            }

            return name + ".msg";
        }

        /// <summary>
        /// True as soon as any dropped entry is an existing directory; false for an empty array.
        /// </summary>
        private bool FolderWasDropped(string[] fileNames)
        {
            foreach (string file in fileNames)
            {
                if (Directory.Exists(file))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the whole stream from position 0 into a new array. The data for the format must be
        /// a MemoryStream or the cast throws, and the stream is disposed afterwards.
        /// </summary>
        private byte[] GetData(string dataType, DragEventArgs e)
        {
            using (MemoryStream fileStream = (MemoryStream)e.Data.GetData(dataType, true))
            {
                byte[] fileContents = new byte[fileStream.Length];
                fileStream.Position = 0;
                fileStream.Read(fileContents, 0, (int)(fileStream.Length));
                return fileContents;
            }
        }

        #endregion

        /// <summary>
        /// Sets both tables, then the keys and their originals through UpdateParentOwner. An empty
        /// commonName is replaced by the description of the first table-metadata entry whose TblNme
        /// equals OwnerTable.
        /// </summary>
        internal void Populate(string parentTable, decimal parentField, string ownerTable, decimal ownerField, string ownerTranNum, string commonName)
        {
            //anything dropped or attached will be attached to this parent record
            this.ParentTable = parentTable;

            //anything dropped or attached will be attached to this as the owner
            this.OwnerTable = ownerTable;
            this.CommonNameOfOwnerTable = commonName;

            this.UpdateParentOwner(parentField, ownerField, ownerTranNum);

            if (CommonNameOfOwnerTable.Length == 0)
            {
                var getOwnertableDescription = from tableFields in MiddleMan.fieldProps
                                 where tableFields.Value.TblNme == OwnerTable
                                 select new { tableFields.Value.TblDsc };
                CommonNameOfOwnerTable = getOwnertableDescription.FirstOrDefault().TblDsc;
            }
        }


        /// <summary>
        /// Current and original keys get the same values, so a Save right after this moves no
        /// header rows.
        /// </summary>
        internal void UpdateParentOwner(decimal parentRecord, decimal ownerRecord, string ownerTranNum)
        {
            this.ParentRecord = parentRecord;
            this.OwnerRecord = ownerRecord;
            this.OriginalParentRecord = parentRecord;
            this.OriginalOwnerRecord = ownerRecord;
            this.OwnerRecordTransNumber = ownerTranNum;
        }

        /// <summary>
        /// Deletes the detail row and then the header row with the entry's record number, then has
        /// the file's folder removed when the transaction commits.
        /// </summary>
        internal void RemoveAttachments(Transaction transaction, AttachmentFile target)
        {
            var brcfndcmd = new System.Collections.Generic.Dictionary<string, string>();

            brcfndcmd.Add("recnum", target.RecordNumber.ToString());

            MiddleMan.DeleteRecord(transaction, "attdtl", brcfndcmd);

            MiddleMan.DeleteRecord(transaction, "atchmt", brcfndcmd);

            RemoveAttachedDirectory(transaction, target.Target);
        }

        /// <summary>
        /// Only targets stored relative to the company data folder, which start with Attachments,
        /// are handled, so linked files elsewhere keep their folders. The whole containing
        /// directory is passed to the transaction, not just the file.
        /// </summary>
        private void RemoveAttachedDirectory(Transaction transaction, string target)
        {
            if (target.StartsWith("Attachments"))
            {
                target = Path.Combine(PathHelper.CompanyDataFolderUNC, target);
                if (File.Exists(target) && FileIO.IsValidPathAndFileName(target))
                {
                    try
                    {
                        transaction.DestroyDirectoryOnCommit(System.IO.Path.GetDirectoryName(target));
                    }
                    catch (Exception ex)
                    {
                        // If scheduling the removal fails, the full path is appended to
                        // AttachmentRemovalError.log in the Attachments folder; a failure while
                        // writing that log is only logged.
                        Sage.Diagnostics.Log.Exception(ex, "","");
                        try
                        {
                            StreamWriter streamWriter = new StreamWriter(Path.Combine(PathHelper.CompanyDataFolderUNC, "Attachments\\AttachmentRemovalError.log"), true, Encoding.Default);
                            streamWriter.WriteLine(target);
                            streamWriter.Close();
                            streamWriter.Dispose();
                        }
                        catch (Exception e) 
                        {
                            Sage.Diagnostics.Log.Exception(e, "","");
                        }
                    }
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Runs ClearAll, so temp files and scan folders of unsaved drops are deleted even when
        /// Save never runs.
        /// </summary>
        public void Dispose()
        {
            ClearAll();
        }

        #endregion
    }
}
