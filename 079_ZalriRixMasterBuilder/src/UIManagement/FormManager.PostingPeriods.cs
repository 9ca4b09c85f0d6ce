using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.SystemManager;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{

    /// <summary>
    /// Module filled with classes and function/subroutines useful for Forms (formerly known as FRM files).
    /// </summary>
    internal partial class FormManager
	{
        #region Related to attachment

        /// <summary>
        /// Gets the attachment files.
        /// </summary>
        /// <param name="ownerTableName">Name of the owner table.</param>
        /// <param name="ownerRecord">The owner record.</param>
        /// <returns></returns>
        public static List<AttachmentFile> GetAttachmentFiles( string ownerTableName, decimal ownerRecord )
        {
            List<AttachmentFile> listMyAttachmentFile = new List<AttachmentFile>();
            string SQLAttachment = string.Empty;
            string strAFOfilds = "attdtl.recnum,attdtl.target,attdtl.dscrpt,attdtl.attusr,attdtl.attdte";
            SQLAttachment = "Select " + strAFOfilds + " " +
                "From atchmt,attdtl,atchmt left join attdtl On atchmt.recnum = attdtl.recnum " +
                "Where atchmt.tblnme = " + "'" + (ownerTableName ?? string.Empty).Replace("'", "''") + " '" + " and atchmt.tblrec = " + Convert.ToString(ownerRecord) +
                " and LEN(attdtl.target) > 0";

            string[] fildsArray = new string[6];

            RowData rowData = DatabaseConnection.singleton.Database.ReadData(SQLAttachment);
            System.Collections.Generic.List<string> fieldsData = rowData.GetFieldData();
            // Each returned row becomes one AttachmentFile, in the order the rows come back. With
            // no rows the caller gets an empty list, never null.
            foreach (string fildes in fieldsData)
            {
                // A fresh array comes from each row, so the array created above is only an initial
                // value.
                fildsArray = fildes.ConvertToStringArray();

                listMyAttachmentFile.Add(new AttachmentFile(fildsArray));
            }

            return listMyAttachmentFile;
        }

        #endregion

        #region Related to custom fields

        /// <summary>
        /// Determines whether [is field lock after save] [the specified table dot field].
        /// </summary>
        /// <param name="tableDotField">The table dot field.</param>
        /// <returns>
        ///   <c>true</c> if [is field lock after save] [the specified table dot field]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsFieldLockAfterSave(string tableDotField)
        {
            bool result = false;

            // An empty name returns false without a metadata lookup. A null name throws here.
            if (tableDotField.Length > 0)
            {
                MiddleMan.FldPrp FldInf;
                FldInf = new MiddleMan.FldPrp();
                MiddleMan.Dbs_Get_Prp_New(tableDotField, ref FldInf);
                // Only the value 1 counts as locked; any other value leaves the field editable.
                result = FldInf.LckEdt == 1;
            }

            return result;
        }
        #endregion

        #region Related to address on forms
        /// <summary>
        /// Gets the postal code size reduction for canada.  This is the amount of space that is needed to 
        /// accommodate Canadian postal code.
        /// </summary>
        /// <value>The postal code size reduction for canada.</value>
        public static int PostalCodeTextBoxSizeReductionForCanada
        {
            // This is 24 pixels at the base DPI, scaled and truncated. For example, with a
            // dpiFactor of 1.25 it gives 30.
            get { return (int)(24 * GlobalConstants.dpiFactor); }
        }

        /// <summary>
        /// Adjusts the state and zip code textbox for canada.
        /// </summary>
        /// <param name="stateTextBox">Take State Text Box.</param>
        /// <param name="zipCodeTextBox">Take ZIP Code Text Box, which for Canada has been named postal code</param>
        public static void AdjustStateAndZipCodeTextboxForCanada(VbxTextBox stateTextBox, VbxTextBox zipCodeTextBox)
        {
            //let's save ourselves some CPU cycles and only do this on Canadian versions. USEINTERNATIONAL was never
            //viewed as the definitive tag.
            if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.CAD)
            {
                //Unfortunely MinWidth was not setup to accomodate narrower controls.  Therefore, 
                // we will have to change MinWidth for affected controls. They will be Zipcode and 
                // state box.  ZipCode will simply to be narrower and state box will simply be shifted to the
                // left.
                stateTextBox.Width = stateTextBox.Width - (int)(8.0 * GlobalConstants.dpiFactor);

                //match the width to the width of the zip_Last4 textbox
                zipCodeTextBox.Width = zipCodeTextBox.Width - PostalCodeTextBoxSizeReductionForCanada;

                //but also move the text box over
                zipCodeTextBox.Left = zipCodeTextBox.Left + PostalCodeTextBoxSizeReductionForCanada;

                //lastly, since things are tight, truly set min/max sizes to show something barely readable
                if(zipCodeTextBox.MinimumSize.Width >= PostalCodeTextBoxSizeReductionForCanada)
                {
                    // The 56-pixel floor is applied only when the existing minimum is at least as
                    // wide as the reduction. A smaller minimum is left as it was.
                    zipCodeTextBox.MinimumSize = new System.Drawing.Size((int)(56.0 * GlobalConstants.dpiFactor), zipCodeTextBox.MinimumSize.Height);
                }
                if(zipCodeTextBox.MaximumSize.Width >= PostalCodeTextBoxSizeReductionForCanada)
                {
                    // The same rule applies to the maximum, capped at 80 scaled pixels.
                    zipCodeTextBox.MaximumSize = new System.Drawing.Size((int)(80.0 * GlobalConstants.dpiFactor), zipCodeTextBox.MaximumSize.Height);
                }
            }
        }

        /// <summary>
        /// Determines whether zip code text box is setup to require an input
        /// </summary>
        /// <param name="zipCodeTextBox">The zip code text box.</param>
        /// <returns>
        ///   <c>true</c> if [is zip code required] [the specified zip code text box]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsZipCodeRequired(VbxTextBox zipCodeTextBox)
        {
            var properties = MiddleMan.Dbs_Get_Prp_New(zipCodeTextBox.DataField);
            // Only a UsrReq of 1 means required.
            return properties.UsrReq == 1;
        }

        /// <summary>
        /// Resize's the Caption of the Zip Code Box and State Box to a smaller size if need be
        /// </summary>
        /// <param name="stateTextBox">The State Text Box.</param>
        /// <param name="zipCodeTextBox">The Zip Code Text Box.</param>
        /// <param name="isZipCodeRequired">if set to <c>true</c> [is zip code required].</param>
        public static void ResizeLabelForZipCodeTextBoxForCanada(VbxTextBox stateTextBox, VbxTextBox zipCodeTextBox, bool isZipCodeRequired)
        {
            //will only be in effect for Canada, where "State" is Province
            if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.CAD)
            {
                //enough space exists, just needs a new caption.  Calculate an asterisk if it is required
                string captionText = isZipCodeRequired ? "* " : string.Empty;
                // The asterisk needs 6 extra scaled pixels, so both thresholds rise when the field
                // is required.
                int additionalSpacing = isZipCodeRequired ? (int)(6.0 * GlobalConstants.dpiFactor) : 0;
                // The gap is measured from the right edge of the state box to the left edge of the
                // postal box. For example, at a factor of 1.0 with the field required, a gap of 70
                // is not below 64 + 6. It falls through to the next check and shows "* Code".
                if(zipCodeTextBox.Left - stateTextBox.Right < (int)(64.0 * GlobalConstants.dpiFactor) + additionalSpacing)
                {
                    // space is very tight, simply show an asterisk to indicate a required postal code
                    zipCodeTextBox.UpdateDynamicLabel(captionText ?? "", System.Drawing.SystemColors.WindowText);
                }
                else
                {
                    if(zipCodeTextBox.Left - stateTextBox.Right < (int)(100.0 * GlobalConstants.dpiFactor) + additionalSpacing)
                    {
                        //limited space exists, just show the last part of the name with the asterisk if required
                        zipCodeTextBox.UpdateDynamicLabel(captionText + "Code", System.Drawing.SystemColors.WindowText);
                    }
                    else
                    {
                        //enough space exists, just needs a new caption.  Calculate an asterisk if it is required
                        zipCodeTextBox.UpdateDynamicLabel(captionText + "Postal Code", System.Drawing.SystemColors.WindowText);
                    }
                }
            }
        }

        #endregion

        #region Related to  UDFs on VB6 forms

        /// <summary>
        /// Checks whether the data in the custom fields passes validation.
        /// Such as: Required/Unique
        /// </summary>
        /// <param name="_udfMan">The _udf man.</param>
        /// <returns>
        ///   <c>true</c> if [is valid custom field entries] [the specified _udf man]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValidCustomFieldEntries(UDFManager _udfMan)
        {
            bool bValid = true;
            bool bShowMsgBox = true;
            MiddleMan.FldPrp FldInf;

            // One FldPrp is reused for every field. Each lookup overwrites it by ref before it is
            // read.
            FldInf = new MiddleMan.FldPrp();

            // The loop returns on the first invalid field. Fields checked before it have already
            // had their reformatted value stored back, and later fields are untouched.
            foreach(UDFObject udfObject in _udfMan.UDFData)
            {
                ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(udfObject.TableDotField, ref FldInf);

                string entry = udfObject.Value;

                // Types not listed here get no format check, but the uniqueness check below still
                // applies to them.
                switch(FldInf.FldTyp)
                {
                    case "C":
                        // The Frm_Vld_* routines report failure with a nonzero result. bShowMsgBox
                        // is always true here, so they may show their own message.
                        if(Frm_Vld_Chr(ref entry, FldInf, udfObject.TableDotField, bShowMsgBox) != 0) return false;
                        break;
                    case "D":
                        if(Frm_Vld_Dte(ref entry, bShowMsgBox) != 0) return false;
                        break;
                    case "N":
                        if(!IsValidNumericCustomFieldEntry(ref entry, FldInf)) return false;
                        break;
                    case "P":
                        // Phone entries are only reformatted and never cause a failure.
                        entry = Frm_Fmt_Phn(ref entry);
                        break;
                    case "S":
                        if(Frm_Vld_Ste(ref entry, ref FldInf, udfObject.TableDotField, bShowMsgBox) != 0) return false;
                        break;
                    case "Z":
                        bool IsProductCAD = false;
                        if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.CAD)
                        {
                            IsProductCAD = true;
                        }
                        // The postal code is formatted for the current edition before the quality
                        // check, so the formatted value is what gets checked and stored.
                        entry = MBString.FormatPostalCode(entry, IsProductCAD);
                        // Frm_Txt_Qlt uses the opposite convention: a result of 0 means failure.
                        if(Frm_Txt_Qlt(udfObject.TableDotField, FldInf, ref entry, bShowMsgBox) == 0) return false;
                        break;
                }
                // Uniqueness is tested on the entry after any reformatting above, so formatted and
                // stored values are compared alike.
                if(FldInf.UsrUnq == 1)
                {
                    if(!Frm_Vld_Unq(entry, FldInf, udfObject.TableDotField, _udfMan.ParentRecord,
                                    _udfMan.APInvoiceVendor, _udfMan.EditedRecordToVoid, bShowMsgBox)) return false;
                }
                // Store the updated entry back into the UDF Object.
                // note byref entry may have been modified, lets go back and update the Value of this UDFObject
                udfObject.Value = entry;
            }

            return bValid;
        }

        /// <summary>
        /// Validates the numeric custom field entry.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="FldInf">The fld inf.</param>
        /// <returns>
        ///   <c>true</c> if the specified entry is valid; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsValidNumericCustomFieldEntry(ref string entry, MiddleMan.FldPrp FldInf)
        {
            //Don't even attempt to process the Percent based UDFs because
            //    we do not want to overwrite the metadata properties internally.
            //    Percent based UDF will cause an error in the Validation Routine
            string StrFmt;
            // An inline formula is evaluated only for non-empty fields that have decimals,
            // excluding FldDec 3. Whole-number fields go straight to the range check below.
            if(FldInf.FldDec > 0 && FldInf.FldDec != 3 && entry.Length > 0)
            {
                //Save and continue if this UDF field does have a valid Char value in it.
                string sCheckChar = entry;
                //Check for a number delimiter character.  If one exists than
                //  we need to take the formula into consideration.
                if(MBString.Str_Ins_Tbl(1, sCheckChar, "+-*/") != -1)
                {
                    //This is a valid formula
                    if(!IsValidInLineCalculation(sCheckChar, ref entry, FldInf, true)) return false;
                }
            }

            StrFmt = string.Empty;
            if(entry.Trim().Length > 0)
            {
                // An out-of-range value returns false without a message, and the entry is left
                // unformatted.
                if(MBString.Str_Num_Val(entry) < FldInf.LowVal || MBString.Str_Num_Val(entry) > FldInf.HghVal) return false;
                // The parsed value replaces the text, so stray characters that Str_Num_Val ignores
                // are dropped before formatting.
                entry = MBString.Str_Num_Val(entry).ToString();
                switch(FldInf.FldDec)
                {
                    case 0:
                    {
                        // Whole numbers are written without group separators, and a zero value
                        // yields no digits.
                        StrFmt = "###############";
                        break;
                    }
                    default:
                    {
                        // The fraction is padded to the field's decimals. For example, with FldDec
                        // 2 the value 1234.5 becomes "1,234.50".
                        StrFmt = "###,###,###,###,##0." + new string('0', FldInf.FldDec);
                        break;
                    }
                }
                if(entry.Trim() != "0") entry = MBString.Str_Num_Val(entry).ToString(StrFmt).Trim();
                // A zero value is stored as an empty entry rather than "0".
                if(entry.Trim() == "0") entry = string.Empty;
            }
            return true;
        }
        #endregion

        #region Related to forms with posting period buttons on them

        /// <summary>
        /// Posts the date from trx date if needed.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="toolBar">The tool bar.</param>
        /// <param name="transactionDate">The trx date.</param>
        /// <returns></returns>
        public static bool SetPostingPeriodFromDate(Connection connection, MBToolBar toolBar, string transactionDate)
        {
            bool posperChanged = false;
            // Nothing changes without a toolbar, without a date, or when the company setting is
            // off, and the result is then false.
            if (toolBar != null && !String.IsNullOrEmpty(transactionDate) && GlobalConstants.UsePeriodSetFromDate)
            {
                posperChanged = SetPostingPeriodFromDate(true, connection, toolBar, transactionDate);
            }
            return posperChanged;
        }
        /// <summary>
        /// Sets the posting period based on given date settings.
        /// </summary>
        /// <param name="IsCompanyPeriodSetFromDate">if set to <c>true</c> [is company period set from date].</param>
        /// <param name="connection">The connection.</param>
        /// <param name="toolBar">The tool bar.</param>
        /// <param name="transactionDate">The trx date.</param>
        /// <returns><c>True</c> if period has been changed otherwise <c>false</c></returns>
        private static bool SetPostingPeriodFromDate(bool IsCompanyPeriodSetFromDate, Connection connection, MBToolBar toolBar, string transactionDate)
        {
            bool posperChanged = false;
            int existingPeriod = -1;
            int existingYear = -1;
            // The current button values are read first, because the date check needs the existing
            // period and year to compare against.
            toolBar.GetPeriodAndYearFromButton(out existingPeriod, out existingYear);

            int newPeriod = -1;
            int newYear = -1;

            // The button is updated only when this call reports a change is allowed. A date
            // already in the current period leaves the button and the result unchanged.
            if (DateFunctions.CanChangePeriodToMatchTransactionDate(connection, existingPeriod, existingYear, transactionDate, out newPeriod, out newYear))
            {
                toolBar.SetPostingPeriodOnButton(newPeriod, newYear);
                posperChanged = true;
            }

            return posperChanged;
        }

        /// <summary>
        /// Checks whether <c>Transaction Posting Period</c> from the <c>Posting Period</c> button can be
        /// changed to match the transaction date.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="toolBar">The tool bar.</param>
        /// <param name="transactionDate">The trx date.</param>
        /// <param name="newPeriod">The new period.</param>
        /// <param name="newYear">The new year.</param>
        /// <param name="skipFailureMessage">if set to <c>true</c> [skip failure message].</param>
        /// <returns>
        /// 	<c>true</c> If <c>Transaction Posting Period</c> can be updated to new period from the existing.
        /// </returns>
        public static bool CanSetPostingPeriodFromDate(Connection connection, MBToolBar toolBar, string transactionDate, out int newPeriod, out int newYear, bool skipFailureMessage)
        {
            bool result = false;

            newPeriod = -1;
            newYear = -1;

            // When the guard fails, the outputs stay at -1 and the result is false, so callers
            // must not use -1 as a real period.
            if (toolBar != null && !String.IsNullOrEmpty(transactionDate) && GlobalConstants.UsePeriodSetFromDate)
            {

                int existingPeriod = -1;
                int existingYear = -1;
                bool isLockedPeriod = false;
                bool periodNotInBooks = false;

                toolBar.GetPeriodAndYearFromButton(out existingPeriod, out existingYear);

                // The "OrAlreadyMatches" check also returns true when no change is needed. A true
                // result here does not mean the period will differ.
                if (DateFunctions.CanChangePeriodToMatchTransactionDateOrAlreadyMatches(connection, existingPeriod, existingYear, transactionDate, out newPeriod, out newYear, skipFailureMessage, out isLockedPeriod, out periodNotInBooks))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Checks whether <c>Transaction Posting Period</c> from an existing period can be changed to
        /// match the transaction date.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="existingPeriod">The existing period.</param>
        /// <param name="existingYear">The existing year.</param>
        /// <param name="transactionDate">The trx date.</param>
        /// <param name="newPeriod">The new period.</param>
        /// <param name="newYear">The new year.</param>
        /// <param name="skipFailureMessage">if set to <c>true</c> [skip failure message].</param>
        /// <param name="isLockedPeriod">Determines if the period is locked.</param>
        /// <param name="periodNotInBooks">Determines if the period is outside the system date or outside of the opened date range.</param>
        /// <returns>
        /// 	<c>true</c> If <c>Transaction Posting Period</c> can be updated to new period from the existing.
        /// </returns>
        public static bool CanSetPostingPeriodFromDate(
            Connection connection, int existingPeriod, int existingYear, string transactionDate,
            out int newPeriod, out int newYear, bool skipFailureMessage, out bool isLockedPeriod, out bool periodNotInBooks)
        {
            bool result = false;

            newPeriod = -1;
            newYear = -1;
            isLockedPeriod = false;
            periodNotInBooks = false;

            // This overload needs no toolbar; the caller supplies the existing period and year.
            // The same -1 and false defaults apply when the guard fails.
            if (!String.IsNullOrEmpty(transactionDate) && GlobalConstants.UsePeriodSetFromDate)
            {
                if (DateFunctions.CanChangePeriodToMatchTransactionDateOrAlreadyMatches(connection, existingPeriod, existingYear, transactionDate, out newPeriod, out newYear, skipFailureMessage, out isLockedPeriod, out periodNotInBooks))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Checks whether <c>Transaction Posting Period</c> from an existing period can be changed to
        /// match the transaction date.
        /// </summary>
        /// <param name="transaction">The connection.</param>
        /// <param name="existingPeriod">The existing period.</param>
        /// <param name="existingYear">The existing year.</param>
        /// <param name="transactionDate">The trx date.</param>
        /// <param name="newPeriod">The new period.</param>
        /// <param name="newYear">The new year.</param>
        /// <param name="skipFailureMessage">if set to <c>true</c> [skip failure message].</param>
        /// <param name="isLockedPeriod">Determines if the period is locked.</param>
        /// <param name="periodNotInBooks">Determines if the period is outside the system date or outside of the opened date range.</param>
        /// <returns>
        /// 	<c>true</c> If <c>Transaction Posting Period</c> can be updated to new period from the existing.
        /// </returns>
        public static bool CanSetPostingPeriodFromDate(
            Transaction transaction, int existingPeriod, int existingYear, string transactionDate,
            out int newPeriod, out int newYear, bool skipFailureMessage, out bool isLockedPeriod, out bool periodNotInBooks)
        {
            bool result = false;

            newPeriod = -1;
            newYear = -1;
            isLockedPeriod = false;
            periodNotInBooks = false;

            if (!String.IsNullOrEmpty(transactionDate) && GlobalConstants.UsePeriodSetFromDate)
            {
                // This overload runs the same check through an open Transaction instead of a
                // Connection.
                if (DateFunctions.CanChangePeriodToMatchTransactionDateOrAlreadyMatches(transaction, existingPeriod, existingYear, transactionDate, out newPeriod, out newYear, skipFailureMessage, out isLockedPeriod, out periodNotInBooks))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the user settings for lookup window.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="shortUserNameWindowDefaults">The short user name window defaults.</param>
        /// <returns>Table data</returns>
        public static string GetUserSettingsForLookupWindow(Connection connection, string tableName, out string shortUserNameWindowDefaults)
        {

            shortUserNameWindowDefaults = null;

            string userWindowDefaults = string.Empty;
            shortUserNameWindowDefaults = string.Empty;

            // replaces mscDta function: Dta_Szd_Wnd
            // A/P Invoice is using longer TableName length so the below format now squeezes in 150 too short strings
            string DataIndex = (tableName + "WndDft" + GlobalConstants.CurUsr.ToUpper()).
                Substring(0, System.Math.Min((tableName + "WndDft" + GlobalConstants.CurUsr.ToUpper()).Length, 150));

            // The stored keys are 150 wide and upper case, so the lookup key must be padded and
            // upper-cased to match.
            DataIndex = DataIndex.Str_Pad_Wrd(150, false).ToUpper();//padding is required
            userWindowDefaults = MiddleMan.GetField(connection, "MscTbl", "DtaLin", DataIndex, "dtanme");
            if (string.IsNullOrEmpty(userWindowDefaults))
            {

                // place "start window settings" for the user into the database if it doesn't exist
                DataIndex = (tableName + "WndDft" + GlobalConstants.CurUsr.ToUpper()).
                        Substring(0, System.Math.Min((tableName + "WndDft" + GlobalConstants.CurUsr.ToUpper()).Length, 30));

                DataIndex = DataIndex.Str_Pad_Wrd(150, false).ToUpper();//padding is required
                userWindowDefaults = MiddleMan.GetField(connection, "MscTbl", "DtaLin", DataIndex, "dtanme");
                if (!(string.IsNullOrEmpty(userWindowDefaults)))
                {
                    // The short key is returned only when settings were found under it. Otherwise
                    // it stays empty, which tells the caller the full-length key applies.
                    shortUserNameWindowDefaults = DataIndex;
                }
            }
            return userWindowDefaults;
        }

        #endregion

        #region Related wth lookup windows

        /// <summary>
        /// Determines whether [is valid in list criteria] [the specified text X].
        /// </summary>
        /// <param name="TextX">The text X.</param>
        /// <returns>
        ///   <c>true</c> if [is valid in list criteria] [the specified text X]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValidInListCriteria(Control TextX)
        {
            bool result = true;

            // The "In List" caption text is stripped so only the entered values are checked. Empty
            // criteria skip the loop and return true.
            String criteria = MBString.CleanInListText(TextX.Text, "In List");

            criteria = criteria.Trim();
            
            while (criteria.Length > 0)
            {
                // Each call removes the next comma-separated item from criteria, which moves the
                // loop forward until nothing is left.
                string work = MBString.Str_Nxt_Str(1, ref criteria, ",");
                // Any character other than a digit or a period rejects the item. This includes a
                // minus sign and letters.
                if (MBString.Str_Not_Ins(0, work, "1234567890."))
                {
                    MBMessageBox.mbMsgBox("Invalid 'In List' criteria. You can enter only numbers separated by commas. \r\r" +
                                                                               "For easier entry, press 'F5', select " +
                                                                               "the rows you want to to use as" + " " +
                                                                               "criteria for your query, and then select the Insert " +
                                                                               "Selected Items button.");
                    result = false;
                    // The loop stops at the first bad item, so only one message is ever shown.
                    break;
                }
            }
            return result;
        }

        #endregion

    }
}
