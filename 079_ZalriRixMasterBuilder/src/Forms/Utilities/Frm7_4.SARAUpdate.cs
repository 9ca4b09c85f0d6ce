/*
 * Keeps each checked company's emllst and faxlst rows in step with the contact grid Grid1, tidies
 * the grid's phone columns and checks per-company security before contacts are shown. UpdateSARA
 * reads every company ticked in List1 into email and fax dictionaries. It matches each stored
 * value to a grid row through the _DisplayedEmailLines and _DisplayedFaxLines snapshots, then
 * updates or deletes it. RemoveDeletedContacts compares the _DisplayedLines snapshot with the grid
 * and deletes contacts no longer shown, plus their email and fax rows. IsValidCompanySelection
 * runs Verify_User and then Verify_Group for three menus.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Code_Routines;
using ZalriRix.MasterBuilder.Code_Routines.Utility_Code_Routines;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.SystemUtilities;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using System.Text;
using ZalriRix.DateUtilities;
using System.Text.RegularExpressions;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    internal partial class Frm7_4 : VbxForm
    {
        // SARA tables:  emllst, faxlst
        // Assumption:  Only Client and Vendor contacts appear
        private void UpdateSARA()
        {
            int gridLastRow = GridManager.Fnd_Lst(Grid1);
            // Collects each update statement, prefixed with the matched company, so the delete
            // branch further down can tell whether a statement was already produced during this
            // run.
            List<string> UpdateSQLs = new List<string>();
            List<string> DeleteSQLs = new List<string>();

            // Both dictionaries are built before any write, so they reflect the stored rows as
            // they were when the method started. Their keys are company, type and ent_id joined by
            // _Yen, and their values are tab-terminated lists of distinct entries.
            var emailDisplayedLines = BuildSARAEmailDictionary();
            var faxDisplayedLines = BuildSARAFaxDictionary();

            foreach (var emailLine in emailDisplayedLines)
            {
                string dictKey = emailLine.Key;
                // Each Str_Nxt_Stx call takes the next _Yen-delimited part of the key, so the
                // three calls peel off company, type and ent_id in the order
                // BuildSARAEmailDictionary joined them.
                string company = MBString.Str_Nxt_Stx(ref dictKey, _Yen);
                string entttyp = MBString.Str_Nxt_Stx(ref dictKey, _Yen);
                string ent_id = MBString.Str_Nxt_Stx(ref dictKey, _Yen);

                string emailsDisplayed = emailLine.Value;

                // Set once any address of this entity is updated or deleted; it decides whether
                // the company's tables are closed after the entity is done.
                bool foundMatchingRecord = false;
                // Each pass consumes one tab-terminated address from the list, and the loop ends
                // when the list is used up; for example 'a@x\tb@x\t' gives two passes.
                while (emailsDisplayed.Length > 0)
                {
                    string oldEmailAddress = MBString.Str_Nxt_Stx(ref emailsDisplayed, "\t");

                    // Selects this entity's row for the address. Doubling single quotes keeps an
                    // address such as o'neil@x inside its literal. The same statement is the
                    // target of both the update and the delete below.
                    string SQL = "SELECT e_mail FROM emllst" +
                                  " WHERE ent_id = " + ent_id +
                                   " And enttyp = '" + entttyp + " '" +
                                   " And e_mail = '" + oldEmailAddress.Replace("'", "''") + " '";

                    // Empty when no snapshot entry for this company holds the address. Otherwise
                    // it is the full snapshot key: its first _Yen part is the company and the rest
                    // is the line reference.
                    string gridSaraLookupKey = FindLineRefForEmailAndCompany(oldEmailAddress, company);
                    bool foundMatchInGrid = false;
                    string position = string.Empty;

                    if (gridSaraLookupKey.Length > 0)
                    {
                        // After this call position holds the key's company part, and
                        // gridSaraLookupKey keeps only the line reference, which is what
                        // GetCellTextByLineRefAndCompany expects.
                        position = MBString.Str_Nxt_Stx(ref gridSaraLookupKey, _Yen);

                        string lineRef = gridSaraLookupKey;
                        // Reads the email cell from the grid row with this line reference and
                        // company. An empty result, whether the row is gone or the cell was
                        // cleared, sends the address to the delete branch.
                        string newEmailAddress = GetCellTextByLineRefAndCompany(lineRef, position, _emailCol);

                        if (newEmailAddress.Length > 0)
                        {
                            foundMatchInGrid = true;

                            // An unchanged address needs no write and leaves foundMatchingRecord
                            // as it was.
                            if (newEmailAddress != oldEmailAddress)
                            {
                                // The new-text statement is only recorded in UpdateSQLs. The
                                // database write below uses the original statement together with
                                // the new value.
                                string newSQL = SQL.Replace(oldEmailAddress, newEmailAddress);
                                UpdateSQLs.Add(position + newSQL);

                                // A fresh connection and transaction per address means a failed
                                // write does not roll back other addresses already committed.
                                using (Connection dbaseCompanyConnection = DatabaseConnection.Server.GetDatabase(company).CreateConnection())
                                {
                                    try
                                    {
                                        using (Transaction dbaseCompanyTransaction = dbaseCompanyConnection.BeginTransaction())
                                        {
                                            // Sets e_mail to the grid's address on the rows the
                                            // original select statement matches.
                                            MiddleMan.Dbs_Upd_Qry(dbaseCompanyTransaction, SQL, "e_mail", newEmailAddress);
                                            dbaseCompanyTransaction.Commit();
                                        }
                                    }
                                    catch (SQLException ex)
                                    {
                                        // The SQL error is logged and shown, then processing moves
                                        // on to the next address without rethrowing.
                                        Log.Exception(ex, "", "");
                                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                                    }
                                }
                                foundMatchingRecord = true;
                            }
                        }
                    }

                    // Reached when no snapshot entry matched or the grid cell is empty, which the
                    // code treats as the address having been removed from the grid.
                    if (!foundMatchInGrid)
                    {
                        // Skips the delete when an earlier update in this run produced the same
                        // position-prefixed statement, so a row just rewritten to this value is
                        // left in place.
                        if (!UpdateSQLs.Contains(position + SQL))
                        {
                            using (Connection dbaseCompanyConnection = DatabaseConnection.Server.GetDatabase(company).CreateConnection())
                            {
                                try
                                {
                                    using (Transaction dbaseCompanyTransaction = dbaseCompanyConnection.BeginTransaction())
                                    {
                                        // Deletes the emllst rows matched by the select statement
                                        // for this entity, type and address.
                                        MiddleMan.DeleteRecords(dbaseCompanyTransaction, SQL);
                                        dbaseCompanyTransaction.Commit();
                                    }
                                }
                                catch (SQLException ex)
                                {
                                    Log.Exception(ex, "", "");
                                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                                }
                            }
                            foundMatchingRecord = true;
                        }
                    }
                }

                if (foundMatchingRecord)
                {
                    // Called once per entity, and only when at least one of its addresses was
                    // written or deleted.
                    CloseCurrentCompanySARATables(company);
                }
            }

            // Same flow as the email pass, applied to faxlst with FindLineRefForFaxAndCompany and
            // the _faxCol column. Fax numbers are compared as stored text, so a formatting
            // difference alone counts as a change.
            foreach (var faxLine in faxDisplayedLines)
            {
                string dictKey = faxLine.Key;
                string company = MBString.Str_Nxt_Stx(ref dictKey, _Yen);
                string entttyp = MBString.Str_Nxt_Stx(ref dictKey, _Yen);
                string ent_id = MBString.Str_Nxt_Stx(ref dictKey, _Yen);

                string faxesDisplayed = faxLine.Value;

                bool foundMatchingRecord = false;
                while (faxesDisplayed.Length > 0)
                {
                    string oldFaxNum = MBString.Str_Nxt_Stx(ref faxesDisplayed, "\t");

                    // ent_id is left unquoted because this key part came from a number formatted
                    // with Entid.ToString() when the dictionary was built.
                    string SQL = "SELECT faxnum FROM faxlst" +
                                  " WHERE ent_id = " + ent_id.ToString() +
                                   " And enttyp = '" + entttyp + " '" +
                                   " And faxnum = '" + oldFaxNum.Replace("'", "''") + " '";

                    // Looks the fax number up in the _DisplayedFaxLines snapshot, limited to
                    // entries for this company.
                    string gridSaraLookupKey = FindLineRefForFaxAndCompany(oldFaxNum, company);
                    bool foundMatchInGrid = false;
                    string position = string.Empty;

                    if (gridSaraLookupKey.Length > 0)
                    {
                        position = MBString.Str_Nxt_Stx(ref gridSaraLookupKey, _Yen);

                        string lineRef = gridSaraLookupKey;
                        // Reads the grid's fax cell for the matched line; an empty cell leads to
                        // the delete branch below.
                        string newFaxNum = GetCellTextByLineRefAndCompany(lineRef, position, _faxCol);

                        if (newFaxNum.Length > 0)
                        {
                            foundMatchInGrid = true;

                            if (newFaxNum != oldFaxNum)
                            {
                                string newSQL = SQL.Replace(oldFaxNum, newFaxNum);
                                UpdateSQLs.Add(position + newSQL);

                                using (Connection dbaseCompanyConnection = DatabaseConnection.Server.GetDatabase(company).CreateConnection())
                                {
                                    try
                                    {
                                        using (Transaction dbaseCompanyTransaction = dbaseCompanyConnection.BeginTransaction())
                                        {
                                            // Writes the grid's fax text into faxnum on the rows
                                            // the original statement matches.
                                            MiddleMan.Dbs_Upd_Qry(dbaseCompanyTransaction, SQL, "faxnum", newFaxNum);
                                            dbaseCompanyTransaction.Commit();
                                        }
                                    }
                                    catch (SQLException ex)
                                    {
                                        Log.Exception(ex, "", "");
                                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                                    }
                                }
                                foundMatchingRecord = true;
                            }
                        }
                    }

                    if (!foundMatchInGrid)
                    {
                        // Applies the same already-updated test as the email pass before deleting
                        // the fax row.
                        if (!UpdateSQLs.Contains(position + SQL))
                        {
                            using (Connection dbaseCompanyConnection = DatabaseConnection.Server.GetDatabase(company).CreateConnection())
                            {
                                try
                                {
                                    using (Transaction dbaseCompanyTransaction = dbaseCompanyConnection.BeginTransaction())
                                    {
                                        MiddleMan.DeleteRecords(dbaseCompanyTransaction, SQL);
                                        dbaseCompanyTransaction.Commit();
                                    }
                                }
                                catch (SQLException ex)
                                {
                                    Log.Exception(ex, "", "");
                                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                                }
                            }
                            foundMatchingRecord = true;
                        }
                    }
                }

                // The company's tables are closed only when this entity had a fax write or delete.
                if (foundMatchingRecord)
                {
                    CloseCurrentCompanySARATables(company);
                }
            }
        }

        /// <summary>
        /// For every company ticked in List1, builds one entry per client or vendor entity in
        /// emllst. The key is DatabaseName, _Yen, the upper-cased enttyp, _Yen, then ent_id. The
        /// value holds the entity's distinct addresses, each followed by a tab. For example, rows
        /// (7,C,a), (7,C,b), (7,C,a) yield one key ending in 7 with the value 'a\tb\t'.
        /// </summary>
        private Dictionary<string, string> BuildSARAEmailDictionary()
        {
            Dictionary<string, string> EmailLines = new Dictionary<string, string>();

            // Go through each company
            for (int Index = 0; Index <= List1.Items.Count - 1; Index++)
            {
                if (List1.GetItemChecked(Index))
                {
                    string DatabaseName = List1.Items[Index].ToString();
                    string OldEmailAddress = string.Empty;
                    string EmailAddress = string.Empty;

                    string Fields = "ent_id,enttyp,e_mail";

                    // Ordering by ent_id and then enttyp keeps each entity's rows adjacent, which
                    // the grouping loop relies on. A pair met again later would be added a second
                    // time, and Dictionary.Add throws on an existing key.
                    string SQL = "SELECT " + Fields + " FROM emllst " +
                            "Where UCase$(enttyp) = 'C ' Or UCase$(enttyp) = 'V ' " +
                            "Order By emllst.ent_id,emllst.enttyp";

                    string[] fieldArray = new string[4];

                    using (Database dbaseCompanyDB = DatabaseConnection.Server.GetDatabase(DatabaseName))
                    {
                        RowData Rows = MiddleMan_Extensions.ReadData(dbaseCompanyDB, SQL);
                        List<string> RowList = Rows.GetFieldData();

                        if (RowList.Count > 0)
                        {
                            int MaxRow = RowList.Count; // Max row for this company
                            int CurrentRow = 0; // Row Pointer

                            while (CurrentRow < MaxRow)
                            {
                                // Field 1 is ent_id, field 2 is enttyp and field 3 is the address,
                                // matching the select list order; the array is read from index 1.
                                fieldArray = MBString.ConvertToStringArray(RowList[CurrentRow]);
                                StringBuilder EmailInfo = new StringBuilder();

                                decimal OldEntid = MBString.Str_Num_Val(fieldArray[1]); // OldEntid is first field in every row
                                decimal Entid = OldEntid;

                                string OldKey = fieldArray[2].ToUpper();
                                string Key = OldKey;

                                // Entid and OldKey hold the current group, while OldEntid and Key
                                // are refreshed from each following row. The loop therefore runs
                                // while the next row has the same ent_id and upper-cased type.
                                while (OldEntid == Entid && OldKey == Key)
                                {
                                    // The leading tab makes the search match whole entries only.
                                    // With 'ab@x\t' collected, '\tab@x\t' does not contain
                                    // '\tb@x\t', so b@x is still added.
                                    if (("\t" + EmailInfo).IndexOf("\t" + fieldArray[3] + "\t") == -1)
                                    {   // Ignore duplicrates
                                        EmailInfo.Append(fieldArray[3] + "\t");
                                    }

                                    CurrentRow = CurrentRow + 1;

                                    if (CurrentRow < MaxRow)
                                    {
                                        fieldArray = MBString.ConvertToStringArray(RowList[CurrentRow]);
                                        OldEntid = MBString.Str_Num_Val(fieldArray[1]);
                                        Key = fieldArray[2].ToUpper();
                                    }
                                    else
                                    {
                                        // -1 ends the group when the rows run out, which holds as
                                        // long as no stored ent_id is -1.
                                        OldEntid = -1; // Break the loop
                                    }
                                }

                                // The inner loop leaves CurrentRow on the first row of the next
                                // group, so the outer loop resumes there without skipping or
                                // repeating rows.
                                EmailLines.Add(DatabaseName + _Yen + OldKey + _Yen + Entid.ToString(), EmailInfo.ToString());
                            }
                        }
                    }

                    // The company's tables are closed after reading, whether or not any rows came
                    // back.
                    CloseCurrentCompanySARATables(DatabaseName);
                }
            }

            return EmailLines;
        }

        /// <summary>
        /// Builds the same kind of dictionary as BuildSARAEmailDictionary from faxlst, with fax
        /// numbers in place of addresses and the same grouping, duplicate and ordering rules.
        /// </summary>
        private Dictionary<string, string> BuildSARAFaxDictionary()
        {
            var FaxLines = new Dictionary<string, string>();

            // Go through each company
            for (int Index = 0; Index <= List1.Items.Count - 1; Index++)
            {
                if (List1.GetItemChecked(Index))
                {
                    string DatabaseName = List1.Items[Index].ToString();
                    string OldEmailAddress = string.Empty;
                    string EmailAddress = string.Empty;

                    string Fields = "ent_id,enttyp,faxnum";

                    string SQL = "SELECT " + Fields + " FROM faxlst " +
                            "Where UCase$(enttyp) = 'C ' Or UCase$(enttyp) = 'V ' " +
                            "Order By faxlst.ent_id,faxlst.enttyp";

                    string[] fieldArray = new string[4];

                    // The database handle is disposed at the end of the block, before
                    // CloseCurrentCompanySARATables runs for the company.
                    using (Database dbaseCompanyDB = DatabaseConnection.Server.GetDatabase(DatabaseName))
                    {
                        RowData Rows = MiddleMan_Extensions.ReadData(dbaseCompanyDB, SQL);
                        List<string> RowList = Rows.GetFieldData();

                        if (RowList.Count > 0)
                        {
                            int MaxRow = RowList.Count; // Max row for this company
                            int CurrentRow = 0; // Row Pointer

                            while (CurrentRow < MaxRow)
                            {
                                fieldArray = MBString.ConvertToStringArray(RowList[CurrentRow]);
                                StringBuilder FaxInfo = new StringBuilder();

                                decimal OldEntid = MBString.Str_Num_Val(fieldArray[1]); // OldEntid is first field in every row
                                decimal Entid = OldEntid;

                                string OldKey = fieldArray[2].ToUpper();
                                string Key = OldKey;

                                while (OldEntid == Entid && OldKey == Key)
                                {
                                    if (("\t" + FaxInfo).IndexOf("\t" + fieldArray[3] + "\t") == -1)
                                    {   // Ignore duplrdates
                                        FaxInfo.Append(fieldArray[3] + "\t");
                                    }

                                    CurrentRow = CurrentRow + 1;

                                    if (CurrentRow < MaxRow)
                                    {
                                        fieldArray = MBString.ConvertToStringArray(RowList[CurrentRow]);
                                        OldEntid = MBString.Str_Num_Val(fieldArray[1]);
                                        Key = fieldArray[2].ToUpper();
                                    }
                                    else
                                    {
                                        OldEntid = -1; // Break the loop
                                    }
                                }

                                // The key uses the type from the group's first row and the ent_id
                                // the group began with, not the values already read from the next
                                // row.
                                FaxLines.Add(DatabaseName + _Yen + OldKey + _Yen + Entid.ToString(), FaxInfo.ToString());
                            }
                        }
                    }

                    CloseCurrentCompanySARATables(DatabaseName);
                }
            }

            return FaxLines;
        }

        /// <summary>
        /// Scans _DisplayedEmailLines for the first entry whose key starts with the company and
        /// whose value starts with the address, each part ending at _Yen, and returns that whole
        /// key. It returns an empty string when nothing matches; comparisons are exact and
        /// case-sensitive.
        /// </summary>
        private string FindLineRefForEmailAndCompany(string emailAddress, string company)
        {
            string LineRef = string.Empty;

            foreach (KeyValuePair<string, string> kvp in _DisplayedEmailLines)
            {
                // Get key components
                string lineString = kvp.Value;
                // lineString is a local copy, so consuming its first part leaves the snapshot
                // value untouched.
                string getEmailAddress = MBString.Str_Nxt_Stx(ref lineString, _Yen);

                string emailKey = kvp.Key;
                string getCompany = MBString.Str_Nxt_Stx(ref emailKey, _Yen);

                if (getEmailAddress == emailAddress && getCompany == company)
                {
                    LineRef = kvp.Key;
                    break;
                }
            }

            return LineRef;
        }

        /// <summary>
        /// Fax counterpart of FindLineRefForEmailAndCompany, searching _DisplayedFaxLines with the
        /// same first-match and empty-on-miss rules.
        /// </summary>
        private string FindLineRefForFaxAndCompany(string fax, string company)
        {
            string LineRef = string.Empty;

            foreach (KeyValuePair<string, string> kvp in _DisplayedFaxLines)
            {
                // Get key components
                string lineString = kvp.Value;
                string getFaxNum = MBString.Str_Nxt_Stx(ref lineString, _Yen);

                string faxKey = kvp.Key;
                string getCompany = MBString.Str_Nxt_Stx(ref faxKey, _Yen);

                if (getFaxNum == fax && getCompany == company)
                {
                    LineRef = kvp.Key;
                    break;
                }
            }

            return LineRef;
        }

        /// <summary>
        /// Returns the text in gridCol of the first grid row whose line-reference column and column
        /// 1 equal the arguments. It returns an empty string when no row matches, which UpdateSARA
        /// reads as the value having been removed.
        /// </summary>
        private string GetCellTextByLineRefAndCompany(string lineRef, string company, int gridCol)
        {
            string CellText = string.Empty;
            // The last used row is found on every call, so the scan covers the grid as it stands
            // at that moment.
            int gridLastRow = GridManager.Fnd_Lst(Grid1);

            // Row 0 is header so skip it
            for (int idx = 1; idx <= gridLastRow; idx++)
            {
                string lineRefFromGrid = Grid1.get_TextMatrix(idx, _lineRefCol);
                string companyFromGrid = Grid1.get_TextMatrix(idx, 1);

                if (lineRefFromGrid == lineRef && companyFromGrid == company)
                {
                    CellText = Grid1.get_TextMatrix(idx, gridCol);
                    break;
                }
            }

            return CellText;
        }

        // Takes numbers from any grid column of phone numbers
        // that does not already have a formatted number and formats
        // it to standard 10-digit US format
        private void FormatPhoneNumbers()
        {
            Cursor.Current = Cursors.WaitCursor;
            bool FoundPhone = false;
            bool FoundCell = false;
            bool FoundFax = false;
            bool FoundOther = false;

            int gridLastRow = GridManager.Fnd_Lst(Grid1);

            // Row 0 is the header, so scanning starts at row 1 and runs through the last used row.
            for (int idx = 1; idx <= gridLastRow; idx++)
            {
                // Only deal with open contact lines
                if (Grid1.get_TextMatrix(idx, _contactRecordCol).Str_Num_Val() > 0)
                {
                    string PhoneNum = Grid1.get_TextMatrix(idx, _phoneCol);
                    string CellNum = Grid1.get_TextMatrix(idx, _cellPhoneCol);
                    string FaxNum = Grid1.get_TextMatrix(idx, _faxCol);
                    string OtherNum = Grid1.get_TextMatrix(idx, _otherPhoneCol);

                    
                    string Temp1 = string.Empty;
                    string Temp2 = string.Empty;
                    string Temp3 = string.Empty;
                    string Temp4 = string.Empty;

                    // The four columns are handled alike. A non-empty cell marks its column for
                    // widening, and the cell is rewritten only when FormatUSPhone returns
                    // something different: '5551234567' becomes '(555) 123-4567', while a
                    // nine-digit value stays as typed.
                    if (PhoneNum.Length > 0)
                    {
                        FoundPhone = true;

                        Temp1 = FormatUSPhone(PhoneNum);
                        if (PhoneNum != Temp1)
                        {
                            Grid1.set_TextMatrix(idx, _phoneCol, Temp1);
                            // Changes = -1 marks the grid as edited; this method only sets it and
                            // never clears it.
                            Changes = -1;
                        }
                    }
                    if (CellNum.Length > 0)
                    {
                        FoundCell = true;

                        Temp2 = FormatUSPhone(CellNum);
                        if (CellNum != Temp2)
                        {
                            Grid1.set_TextMatrix(idx, _cellPhoneCol, Temp2);
                            Changes = -1;
                        }
                    }
                    if (FaxNum.Length > 0)
                    {
                        FoundFax = true;

                        Temp3 = FormatUSPhone(FaxNum);
                        if (FaxNum != Temp3)
                        {
                            Grid1.set_TextMatrix(idx, _faxCol, Temp3);
                            Changes = -1;
                        }
                    }
                    if (OtherNum.Length > 0)
                    {
                        FoundOther = true;

                        Temp4 = FormatUSPhone(OtherNum);
                        if (OtherNum != Temp4)
                        {
                            Grid1.set_TextMatrix(idx, _otherPhoneCol, Temp4);
                            Changes = -1;
                        }
                    }
                }
            }

            // A column is widened to defaultPhoneNumberColWidth only when it held at least one
            // number and is narrower than that width. A width of 0 is left alone, and wider
            // columns are never narrowed.
            int currentPhoneColumnWidth = Grid1.get_ColWidth(_phoneCol);
            if (FoundPhone && currentPhoneColumnWidth > 0 && currentPhoneColumnWidth < defaultPhoneNumberColWidth)
            {
                Grid1.set_ColWidth(_phoneCol, defaultPhoneNumberColWidth);
            }

            int currentCellPhoneColumnWidth = Grid1.get_ColWidth(_cellPhoneCol);
            if (FoundCell && currentCellPhoneColumnWidth > 0 && currentCellPhoneColumnWidth < defaultPhoneNumberColWidth)
            {
                Grid1.set_ColWidth(_cellPhoneCol, defaultPhoneNumberColWidth);
            }

            int currentFaxColumnWidth = Grid1.get_ColWidth(_faxCol);
            if (FoundFax && currentFaxColumnWidth > 0 && currentFaxColumnWidth < defaultPhoneNumberColWidth)
            {
                Grid1.set_ColWidth(_faxCol, defaultPhoneNumberColWidth);
            }

            int currentOtherPhoneColumnWidth = Grid1.get_ColWidth(_otherPhoneCol);
            if (FoundOther && currentOtherPhoneColumnWidth > 0 && currentOtherPhoneColumnWidth < defaultPhoneNumberColWidth)
            {
                Grid1.set_ColWidth(_otherPhoneCol, defaultPhoneNumberColWidth);
            }

            Cursor.Current = Cursors.Default;
        }

        // Takes numbers from any grid column of phone numbers
        // that has a value present but not already a formatted number and formats
        // it to standard 10-digit US format
        private void FixPhoneFormats(string linesToFix)
        {
            bool FoundPhone = false;
            bool FoundCell = false;
            bool FoundFax = false;
            bool FoundOther = false;

            int gridLastRow = GridManager.Fnd_Lst(Grid1);

            // linesToFix is a tab-separated list of line references consumed one at a time. Unlike
            // FormatPhoneNumbers, there is no contact-record check, and every grid row with a
            // matching reference is formatted rather than only the first.
            while (linesToFix.Length > 0)
            {
                string lineRef = MBString.Str_Nxt_Stx(ref linesToFix, "\t");

                for (int idx = 1; idx <= gridLastRow; idx++)
                {
                    // Rows whose line reference is not in the list are left as they are.
                    if (Grid1.get_TextMatrix(idx, _lineRefCol) == lineRef)
                    {
                        string PhoneNum = Grid1.get_TextMatrix(idx, _phoneCol);
                        string CellNum = Grid1.get_TextMatrix(idx, _cellPhoneCol);
                        string FaxNum = Grid1.get_TextMatrix(idx, _faxCol);
                        string OtherNum = Grid1.get_TextMatrix(idx, _otherPhoneCol);

                        string Temp1 = string.Empty;
                        string Temp2 = string.Empty;
                        string Temp3 = string.Empty;
                        string Temp4 = string.Empty;

                        if (PhoneNum.Length > 0)
                        {
                            FoundPhone = true;

                            Temp1 = FormatUSPhone(PhoneNum);
                            if (PhoneNum != Temp1)
                            {
                                Grid1.set_TextMatrix(idx, _phoneCol, Temp1);
                                Changes = -1;
                            }
                        }
                        if (CellNum.Length > 0)
                        {
                            FoundCell = true;

                            Temp2 = FormatUSPhone(CellNum);
                            if (CellNum != Temp2)
                            {
                                Grid1.set_TextMatrix(idx, _cellPhoneCol, Temp2);
                                Changes = -1;
                            }
                        }
                        if (FaxNum.Length > 0)
                        {
                            FoundFax = true;

                            Temp3 = FormatUSPhone(FaxNum);
                            if (FaxNum != Temp3)
                            {
                                Grid1.set_TextMatrix(idx, _faxCol, Temp3);
                                Changes = -1;
                            }
                        }
                        if (OtherNum.Length > 0)
                        {
                            FoundOther = true;

                            Temp4 = FormatUSPhone(OtherNum);
                            if (OtherNum != Temp4)
                            {
                                Grid1.set_TextMatrix(idx, _otherPhoneCol, Temp4);
                                Changes = -1;
                            }
                        }
                    }
                }

            }

            // Applies the same widening rule as FormatPhoneNumbers, using flags gathered only from
            // the listed lines.
            int currentPhoneColumnWidth = Grid1.get_ColWidth(_phoneCol);
            if (FoundPhone && currentPhoneColumnWidth > 0 && currentPhoneColumnWidth < defaultPhoneNumberColWidth)
            {
                Grid1.set_ColWidth(_phoneCol, defaultPhoneNumberColWidth);
            }

            int currentCellPhoneColumnWidth = Grid1.get_ColWidth(_cellPhoneCol);
            if (FoundCell && currentCellPhoneColumnWidth > 0 && currentCellPhoneColumnWidth < defaultPhoneNumberColWidth)
            {
                Grid1.set_ColWidth(_cellPhoneCol, defaultPhoneNumberColWidth);
            }

            int currentFaxColumnWidth = Grid1.get_ColWidth(_faxCol);
            if (FoundFax && currentFaxColumnWidth > 0 && currentFaxColumnWidth < defaultPhoneNumberColWidth)
            {
                Grid1.set_ColWidth(_faxCol, defaultPhoneNumberColWidth);
            }

            int currentOtherPhoneColumnWidth = Grid1.get_ColWidth(_otherPhoneCol);
            if (FoundOther && currentOtherPhoneColumnWidth > 0 && currentOtherPhoneColumnWidth < defaultPhoneNumberColWidth)
            {
                Grid1.set_ColWidth(_otherPhoneCol, defaultPhoneNumberColWidth);
            }
        }

        // Numbers that do not have exactly 10 digits are returned unchanged
        private string FormatUSPhone(string phoneNum)
        {
            string formattedNum = phoneNum;
            // The reduced form decides the outcome: if its length is not 10, the caller's original
            // text is returned untouched.
            formattedNum = formattedNum.FormatPhoneWithOnlyNumbers();

            if (formattedNum.Length != 10) { return phoneNum; }

            // format if currently unformatted.  Expressions boil down to (###)<space>###-####
            string FinalValue = string.Empty;

            // match a 3-digit number
            // followed by a 3-digit number
            // followed by a 4-digit number
            const string expression = @"(\d{3})" +
                                        @"(\d{3})" +
                                        @"(\d{4})";

            // Regroups the ten characters as (###) ###-####, so '5551234567' becomes '(555)
            // 123-4567'. If they are not all digits, the pattern does not match and the reduced
            // text comes back as is.
            FinalValue = Regex.Replace(formattedNum, expression, "($1) $2-$3");

            return FinalValue;
        }

        // assumes incoming value is a legit phone number from the database
        private bool IsValidUSPhoneFormat(string phoneNum)
        {
            // allow blank
            if (phoneNum.Length == 0) { return true; }

            bool valid = false;

            // Max allowable incoming phone num size is (###) ###-####, 14 characters;
            // trim if longer (example--###) ###-#### 123
            if (phoneNum.Length > 14) { phoneNum = phoneNum.Substring(0, 14); }

            // Should be 10 digits, first 3 area code, second 3 exchange, 3rd 4 subscriber #
            string formattedNum = string.Empty;
            // Only the length of the reduced form is checked here; any value that does not reduce
            // to ten characters is accepted without a pattern test.
            formattedNum = phoneNum.FormatPhoneWithOnlyNumbers();

            if (formattedNum.Length != 10) { return true; }

            const string expression = @"^\(\d{3}\)\s\d{3}-\d{4}$";    // North America, formatted phone number (###) ###-####

            Regex r = new Regex(expression);
            // Tests the possibly trimmed text rather than the reduced one. '(555) 123-4567 x2'
            // passes after trimming to 14 characters, while '5551234567' fails because it lacks
            // the parentheses, space and dash.
            valid = r.IsMatch( phoneNum);

            return valid;
        }

        // Use snapshots taken when company tables were opened and displayed the grid.
        private void RemoveDeletedContacts()
        {
            // Step 1.  Remove lines from list that are still displayed
            int gridLastRow = GridManager.Fnd_Lst(Grid1);

            // Uses the same company and line-reference key format as the snapshot, so Remove
            // ignores grid rows the snapshot never held. _DisplayedLines is changed in place and
            // keeps only the removed contacts afterwards.
            for (int idx = 1; idx <= gridLastRow; idx++)
            {
                string company = Grid1.get_TextMatrix(idx, _companyCol);
                string lineRef = Grid1.get_TextMatrix(idx, _lineRefCol);

                _DisplayedLines.Remove(company + _Yen + lineRef);
            }

            // Step 2.  Tally the contacts left in the list.
            // If Any are left, the user has deleted them.
            int leftDeletedContacts = 0;
            // Every entry still in the snapshot is a contact that was loaded but is no longer in
            // the grid.
            foreach (KeyValuePair<string, string> emailLine in _DisplayedLines)
            {
                leftDeletedContacts++;

                // Get key components
                string displayedKey = emailLine.Key;
                string company = MBString.Str_Nxt_Stx(ref displayedKey, _Yen);
                string lineRef = displayedKey;

                // Get value components
                string displayedValue = emailLine.Value;
                // The value's first tab-terminated part is the contact table name, passed to
                // DeleteContact as the table to delete from.
                string tableName = MBString.Str_Nxt_Stx(ref displayedValue, "\t");

                // Each contact is deleted in its own committed transaction before its email and
                // fax rows are handled, so one failure does not stop the rest.
                DeleteContact(company, lineRef, tableName);
            }

            // Step 3.  If any are left, the user has deleted them.  Remove SARA lines referencing them
            if (leftDeletedContacts > 0)
            {
                // First do emails
                foreach (KeyValuePair<string, string> emailLine in _DisplayedLines)
                {
                    // Get key components
                    string oldKey = emailLine.Key;
                    string getCompany = MBString.Str_Nxt_Stx(ref oldKey, _Yen);

                    // Get value components
                    string oldValue = emailLine.Value;
                    string tableName = MBString.Str_Nxt_Stx(ref oldValue, "\t");
                    // Str_Nxt_Str pulls the ent_id and the email from later tab-separated parts of
                    // the value; the fax loop reads its number the same way from another part.
                    string entid = MBString.Str_Nxt_Str(2, ref oldValue, "\t");
                    string entemail = MBString.Str_Nxt_Str(5, ref oldValue, "\t");

                    // If contact has an email address get disposition of it and any other emails for the enterprise.
                    if (entemail.Length > 0)
                    {
                        string lookupOnEntTyp = string.Empty;

                        // Only CLNCNT and VNDCNT contacts map to an enttyp of C or V. Any other
                        // table leaves lookupOnEntTyp empty, and no email row is touched.
                        if (tableName.ToUpper() == "CLNCNT") { lookupOnEntTyp = "C"; }
                        else if (tableName.ToUpper() == "VNDCNT") { lookupOnEntTyp = "V"; }

                        if (lookupOnEntTyp == "C" || lookupOnEntTyp == "V")
                        {
                            // Deletes only the emllst row for this entity, type and address, so
                            // other addresses of the same entity remain.
                            string SQL = "SELECT e_mail FROM emllst" +
                                  " WHERE ent_id = " + entid +
                                   " And enttyp = '" + lookupOnEntTyp + " '" +
                                   " And e_mail = '" + entemail.Replace("'", "''") + " '";

                            // Each deletion opens its own connection to the contact's company, so
                            // entries from different companies are handled independently.
                            using (Connection dbaseCompanyConnection = DatabaseConnection.Server.GetDatabase(getCompany).CreateConnection())
                            {
                                try
                                {
                                    using (Transaction dbaseCompanyTransaction = dbaseCompanyConnection.BeginTransaction())
                                    {
                                        MiddleMan.DeleteRecords(dbaseCompanyTransaction, SQL);
                                        dbaseCompanyTransaction.Commit();
                                    }
                                }
                                catch (SQLException ex)
                                {
                                    Log.Exception(ex, "", "");
                                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                                }
                            }
                        }
                    }
                }

                // Now do faxes.
                foreach (KeyValuePair<string, string> emailLine in _DisplayedLines)
                {
                    // Get key components
                    string oldKey = emailLine.Key;
                    string getCompany = MBString.Str_Nxt_Stx(ref oldKey, _Yen);

                    string companyDBConnectionStr = MiddleMan.BuildConnectionString(DatabaseConnection.Server, getCompany);

                    // Get value components
                    string oldValue = emailLine.Value;
                    string tableName = MBString.Str_Nxt_Stx(ref oldValue, "\t");
                    string entid = MBString.Str_Nxt_Str(2, ref oldValue, "\t");
                    // The fax number comes from a different value part than the email, but is
                    // resolved with the same table-to-type mapping.
                    string entfax = MBString.Str_Nxt_Str(7, ref oldValue, "\t");

                    // If contact has an fax address boil it down to entttyp "C" or "V" and ID distinguishing it from other of its kind.
                    if (entfax.Length > 0)
                    {
                        string lookupOnEntTyp = string.Empty;

                        if (tableName.ToUpper() == "CLNCNT") { lookupOnEntTyp = "C"; }
                        else if (tableName.ToUpper() == "VNDCNT") { lookupOnEntTyp = "V"; }

                        // As with emails, faxlst rows are removed only for client and vendor
                        // contact tables.
                        if (lookupOnEntTyp == "C" || lookupOnEntTyp == "V")
                        {
                            string SQL = "SELECT faxnum FROM faxlst" +
                                  " WHERE ent_id = " + entid +
                                   " And enttyp = '" + lookupOnEntTyp + " '" +
                                   " And faxnum = '" + entfax.Replace("'", "''") + " '";

                            using (Connection dbaseCompanyConnection = DatabaseConnection.Server.GetDatabase(getCompany).CreateConnection())
                            {
                                try
                                {
                                    using (Transaction dbaseCompanyTransaction = dbaseCompanyConnection.BeginTransaction())
                                    {
                                        MiddleMan.DeleteRecords(dbaseCompanyTransaction, SQL);
                                        dbaseCompanyTransaction.Commit();
                                    }
                                }
                                catch (SQLException ex)
                                {
                                    Log.Exception(ex, "", "");
                                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the row of tableName whose linref column equals lineRef in a committed
        /// transaction. SQL errors are logged and shown rather than thrown, so
        /// RemoveDeletedContacts carries on with the next contact.
        /// </summary>
        private void DeleteContact(string company, string lineRef, string tableName)
        {
            using (Connection dbaseCompanyConnection = DatabaseConnection.Server.GetDatabase(company).CreateConnection())
            {
                try
                {
                    using (Transaction dbaseCompanyTransaction = dbaseCompanyConnection.BeginTransaction())
                    {
                        MiddleMan.DeleteRecord(dbaseCompanyTransaction, tableName, lineRef, "linref");

                        dbaseCompanyTransaction.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex, "", "");
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
            }
        }

        /// <summary>
        /// Clears the link column on every grid row whose _outlookIDCol equals smbOutlookID, not
        /// only the first such row; rows with other ids are left as they are.
        /// </summary>
        private void UpdateGridDataForOutlookRemoval(string smbOutlookID)
        {
            int gridLastRow = GridManager.Fnd_Lst(Grid1);

            for (int idx = 1; idx <= gridLastRow; idx++)
            {
                if (Grid1.get_TextMatrix(idx, _outlookIDCol) == smbOutlookID)
                {
                    Grid1.set_TextMatrix(idx, _outlookLinkCol, "");
                }
            }
        }

        /// <summary>
        /// Returns true only when every company ticked in List1 passes Verify_User and has access
        /// to menus 3-5, 3-6 and 4-4, each with save rights unless the current user is a
        /// supervisor. It stops at the first failure after showing one message, and returns true
        /// when no company is ticked.
        /// </summary>
        private bool IsValidCompanySelection()
        {
            string DatabaseName = string.Empty;
            bool retVal = true;

            // Iterate over the checked companies
            for (int Index = 0; Index <= List1.Items.Count - 1; Index++)
            {
                if (List1.GetItemChecked(Index))
                {
                    DatabaseName = List1.Items[Index].ToString();

                    var curCompany = DatabaseConnection.Server.GetDatabase(DatabaseName);
                    using (var cn = curCompany.CreateConnection())
                    {
                        // Sized 6 because Verify_User fills indices 1 through 5.
                        string[] groups = new string[6];

                        // When this fails, Verify_User has already shown its own message, so the
                        // else branch only returns false.
                        bool success = Verify_User(cn, ref groups);
                        if (success)
                        {
                            // must have rights to Accts Rec inquiry and client (cannot reasonably fine tune this for checking only)
                            // like if not checked with write then do not let them check off write on main screen

                            // Accts Rec inq and client group
                            // Accts Payable group

                            var canSaveARC = false; // save rights
                            // A result of 0 means no access to the menu; otherwise canSaveARC
                            // reports whether the user's groups allow saving.
                            if (Verify_Group(3, 5, 0, cn, groups, ref canSaveARC) == 0)
                            {
                                MBMessageBox.mbMsgBox("Unable to display contacts. You do not have security rights for menu 3-5 Accounts Receivable in " + DatabaseName + " company.");

                                retVal = false;

                                // break leaves the company loop, and the using block still
                                // disposes the connection.
                                break;
                            }
                            else
                            {
                                // The options are to edit / view, only edit, or neither
                                // So the user has no reasonable way to ONLY view.  Therefore,
                                // they must have update rights for Sage100 as readonly is useless
                                // See the Locking tab in the tables to edit for bizarre rights combinations
                                if (!Security.IsCurrentUserSupervisor && !canSaveARC)
                                {
                                    MBMessageBox.mbMsgBox("Unable to display contacts. You do not have rights to save in " + DatabaseName + " company which is required by this menu option.");
                                    retVal = false;
                                    break;
                                }
                            }

                            var canSaveARCL = false; // save rights
                            // Second required menu, checked with the same access and save-rights
                            // rules as the first.
                            if (Verify_Group(3, 6, 0, cn, groups, ref canSaveARCL) == 0)
                            {
                                MBMessageBox.mbMsgBox("Unable to display contacts. You do not have security rights for menu 3-6 Receivable Clients in " + DatabaseName + " company.");

                                retVal = false;

                                break;
                            }
                            else
                            {
                                // The options are to edit / view, only edit, or neither
                                // So the user has no reasonable way to ONLY view.  Therefore,
                                // they must have update rights for Sage100 as readonly is useless
                                // See the Locking tab in the tables to edit for bizarre rights combinations
                                if (!Security.IsCurrentUserSupervisor && !canSaveARCL)
                                {
                                    MBMessageBox.mbMsgBox("Unable to display contacts. You do not have rights to save in " + DatabaseName + " company which is required by this menu option.");
                                    retVal = false;
                                    break;
                                }
                            }

                            var canSaveAPMD = false; // save rights
                            // Third required menu. A company passes only when all three checks
                            // succeed.
                            if (Verify_Group(4, 4, 0, cn, groups, ref canSaveAPMD) == 0)
                            {
                                MBMessageBox.mbMsgBox("Unable to display contacts. You do not have security rights for menu 4-4 Accounts Payable in " + DatabaseName + " company.");

                                retVal = false;

                                break;
                            }
                            else
                            {
                                // The options are to edit / view, only edit, or neither
                                // So the user has no reasonable way to ONLY view.  Therefore,
                                // they must have update rights for Sage100 as readonly is useless
                                // See the Locking tab in the tables to edit for bizarre rights combinations
                                if (!Security.IsCurrentUserSupervisor && !canSaveAPMD)
                                {
                                    MBMessageBox.mbMsgBox("Unable to display contacts. You do not have rights to save in " + DatabaseName + " company which is required by this menu option.");
                                    retVal = false;
                                    break;
                                }
                            }
                            
                        }
                        else
                        {
                            retVal = false;
                            break;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Looks up the current user's group1 through group5 in Usrlst and turns each one into a
        /// 'name|recnum' entry in groups[1..5]. It returns false and shows a message when the user
        /// has no row.
        /// </summary>
        private static bool Verify_User(Connection companyConnection, ref string[] groups)
        {
            bool Good = false;
            string RecNum = string.Empty;
            string CurrGrp = string.Empty;
            string Add3 = string.Empty;
            string Fields = string.Empty;
            string PW = string.Empty;
            string SQL = string.Empty;
            string Comp = string.Empty;
            string UserGroups = string.Empty;

            UserGroups = "group1,group2,group3,group4,group5";
            PW = GlobalConstants.PssWrd;

            // usrnme is compared with the upper-cased user name padded to 128 characters by
            // Str_Pad_Wrd. Doubling quotes keeps a name with an apostrophe inside its literal.
            SQL = "Select " + UserGroups + " From Usrlst" +
                    " Where Ucase$(Usrlst.usrnme) = '" + MBString.Str_Pad_Wrd(GlobalConstants.CurUsr.ToUpper(), 128, false).Replace("'", "''") + " '";

            string[] UserArray = new string[7];

            RowData Rows = MiddleMan_Extensions.ReadData(companyConnection.Database, SQL);
            List<string> DataFromTable = Rows.GetFieldData();

            if (DataFromTable.Count > 0)
            {
                UserArray = MBString.ConvertToStringArray(DataFromTable[0]);  // These are the groups assigned to user

                // The row array is read from index 1, matching the five group columns in select
                // order.
                for (int index = 1; index <= 5; index++)  
                {
                    if (UserArray[index].Length > 0)
                    {
                        // Asks grplst through GetField for the recnum tied to the trimmed group
                        // name. An empty result leaves Comp and CurrGrp holding the previous
                        // group's values.
                        RecNum = MiddleMan.GetField(companyConnection, "grplst", "pmsave", UserArray[index].Trim(), "recnum");

                        if (RecNum.Length > 0)
                        {
                            Comp = UserArray[index];
                            CurrGrp = RecNum;
                        }
                        // Because Comp and CurrGrp carry over, a group whose lookup comes back
                        // empty repeats the last found 'name|recnum', or gets just '|' when none
                        // was found yet.
                        groups[index] = Comp + "|" + CurrGrp;
                    }
                    else
                    {
                        // Empty group columns store an empty string at their index.
                        groups[index] = "";
                    }
                }
                
                // Success only means the user row exists; every group entry may still be empty.
                Good = true;
            }
            else
            {               
                MBMessageBox.mbMsgBox("User is not valid for company " + companyConnection.Database.Name);
            }

            return Good;
        }
    }
}
