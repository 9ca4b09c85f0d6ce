/*
 * Decides whether a purchase order's vendor or job may be changed, using checks that are each
 * switched on by a setting read from MscDta. When a check's setting is on, the check either sets
 * the result to allowed, or records a rule in the reasons list and sets the result to not allowed.
 * Every check after the first also requires the reasons list to be empty, so one failed check
 * makes each later enabled check fail and add its own reason. When no check is enabled, the answer
 * is false.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalriRix.BusinessLogic
{
    public static class PurchaseOrderEditRules
    {
        public enum POVendorChangeAllowedRule : int
        {
            None = 0,
            NoReceivedAmount = 1,
            NoIssuedDate = 2,
            NoAPInvoiceOnPO = 3
        }


        /// <summary>
        /// The result comes from the last enabled check, and it can be true only when at least one
        /// check is enabled and every enabled check passes. The reasons list is appended to and
        /// never cleared, so entries already in it make the issued and AP invoice checks fail.
        /// </summary>
        public static bool IsVendorChangeAllowed(Connection connection, decimal receivedAmount, string issuedDate, string poNumber, decimal vendor, List<POVendorChangeAllowedRule> reasonsChangedNotAllowed)
        {
            bool allowed = false;

            #region Received Edit Check
            // The setting name is padded to 150 characters and upper-cased before the MscDta
            // lookup.
            string fieldId = MBString.Str_Pad_Wrd("POVendorEditReceived", 150, false).ToUpper();
            string dataItemAppXlate = MiddleMan.GetField(connection, "MscDta", "DtaLin", fieldId, "dtanme");
            if (dataItemAppXlate == "")
            { // if a value is not found setp a 'False' for it.
                dataItemAppXlate = "False";
            }
            // Accepts true or false in any letter case. Any other text must parse as a number,
            // where non-zero means on, so 1 is on and 0 is off, and non-numeric text makes
            // Double.Parse throw.
            bool dteAppTrnFlg = (dataItemAppXlate.ToLower().Equals("true") ? true :
                             ((dataItemAppXlate.ToLower().Equals("false") ? false :
                             (Convert.ToBoolean(Double.Parse(dataItemAppXlate))))));

            if (dteAppTrnFlg)
            {
                if (receivedAmount == decimal.Zero)
                {
                    allowed = true;
                }
                else
                {
                    allowed = false;
                    reasonsChangedNotAllowed.Add(POVendorChangeAllowedRule.NoReceivedAmount);
                }
            }
            #endregion

            #region Issued Edit Check
            fieldId = MBString.Str_Pad_Wrd("POVendorEditIssued", 150, false).ToUpper();
            dataItemAppXlate = MiddleMan.GetField(connection, "MscDta", "DtaLin", fieldId, "dtanme");
            if (dataItemAppXlate == "")
            { // if a value is not found setp a 'False' for it.
                dataItemAppXlate = "False";
            }
            dteAppTrnFlg = (dataItemAppXlate.ToLower().Equals("true") ? true :
                             ((dataItemAppXlate.ToLower().Equals("false") ? false :
                             (Convert.ToBoolean(Double.Parse(dataItemAppXlate))))));

            if (dteAppTrnFlg)
            {
                // Requires a blank issued date and no earlier reason, so a failed received check
                // also adds NoIssuedDate. For example, a received amount of 5 with both checks on
                // gives NoReceivedAmount and NoIssuedDate, and returns false.
                if (issuedDate.Length == 0 && reasonsChangedNotAllowed.Count() == 0)
                {
                    allowed = true;
                }
                else
                {
                    allowed = false;
                    reasonsChangedNotAllowed.Add(POVendorChangeAllowedRule.NoIssuedDate);
                }
            }
            #endregion

            #region AP Invoice Check
            fieldId = MBString.Str_Pad_Wrd("POVendorEditAPInvoice", 150, false).ToUpper();
            dataItemAppXlate = MiddleMan.GetField(connection, "MscDta", "DtaLin", fieldId, "dtanme");
            if (dataItemAppXlate == "")
            { // if a value is not found setp a 'False' for it.
                dataItemAppXlate = "False";
            }
            dteAppTrnFlg = (dataItemAppXlate.ToLower().Equals("true") ? true :
                             ((dataItemAppXlate.ToLower().Equals("false") ? false :
                             (Convert.ToBoolean(Double.Parse(dataItemAppXlate))))));

            if (dteAppTrnFlg)
            {
                // The PO number is padded to 20 characters and its single quotes are doubled so it
                // can sit inside the quoted SQL literal.
                fieldId = MBString.Str_Pad_Wrd(poNumber, 20, false).Replace("'", "''");
                // Counts AP invoices for this vendor whose upper-cased pchord equals the padded
                // number followed by a space and whose status is below 3. A count of zero means no
                // invoice blocks the change.
                bool noAPInvoices = MiddleMan.Dbs_Qry_Cnt(connection, "select acpinv.recnum from acpinv where acpinv.vndnum = " + vendor + " And Ucase$(acpinv.pchord) = '" + fieldId + " ' And acpinv.status < 3") == 0;
                if (noAPInvoices && reasonsChangedNotAllowed.Count() == 0)
                {
                    allowed = true;
                }
                else
                {
                    allowed = false;
                    reasonsChangedNotAllowed.Add(POVendorChangeAllowedRule.NoAPInvoiceOnPO);
                }
            }
            #endregion

            return allowed;
        }


        /// <summary>
        /// Overload for callers that need only the yes or no answer; the reasons are gathered into
        /// a list that is then discarded.
        /// </summary>
        public static bool IsVendorChangeAllowed(Connection connection, decimal receivedAmount, string issuedDate, string poNumber, decimal vendor)
        {
            List<POVendorChangeAllowedRule> reasonsChangedNotAllowed = new List<POVendorChangeAllowedRule>();
            return IsVendorChangeAllowed(connection, receivedAmount, issuedDate, poNumber, vendor, reasonsChangedNotAllowed);
        }






        public enum POJobChangeAllowedRule : int
        {
            None = 0,
            NoReceivedAmount = 1,
            NoIssuedDate = 2
        }

        /// <summary>
        /// Runs the same received and issued checks as IsVendorChangeAllowed, controlled by the
        /// POJobEditReceived and POJobEditIssued settings, with no AP invoice check. When neither
        /// setting is on, the result is false.
        /// </summary>
        public static bool IsJobChangeAllowed(Connection connection, decimal receivedAmount, string issuedDate, List<POJobChangeAllowedRule> reasonsChangedNotAllowed)
        {
            bool allowed = false;

            #region Received Edit Check
            string fieldId = MBString.Str_Pad_Wrd("POJobEditReceived", 150, false).ToUpper();
            string dataItemAppXlate = MiddleMan.GetField(connection, "MscDta", "DtaLin", fieldId, "dtanme");
            if (dataItemAppXlate == "")
            { // if a value is not found setp a 'False' for it.
                dataItemAppXlate = "False";
            }
            bool dteAppTrnFlg = (dataItemAppXlate.ToLower().Equals("true") ? true :
                             ((dataItemAppXlate.ToLower().Equals("false") ? false :
                             (Convert.ToBoolean(Double.Parse(dataItemAppXlate))))));

            if (dteAppTrnFlg)
            {
                if (receivedAmount == decimal.Zero)
                {
                    allowed = true;
                }
                else
                {
                    allowed = false;
                    reasonsChangedNotAllowed.Add(POJobChangeAllowedRule.NoReceivedAmount);
                }
            }
            #endregion

            #region Issued Edit Check
            fieldId = MBString.Str_Pad_Wrd("POJobEditIssued", 150, false).ToUpper();
            dataItemAppXlate = MiddleMan.GetField(connection, "MscDta", "DtaLin", fieldId, "dtanme");
            if (dataItemAppXlate == "")
            { // if a value is not found setp a 'False' for it.
                dataItemAppXlate = "False";
            }
            dteAppTrnFlg = (dataItemAppXlate.ToLower().Equals("true") ? true :
                             ((dataItemAppXlate.ToLower().Equals("false") ? false :
                             (Convert.ToBoolean(Double.Parse(dataItemAppXlate))))));

            if (dteAppTrnFlg)
            {
                // As in the vendor rules, an earlier NoReceivedAmount reason makes this check fail
                // and add NoIssuedDate as well.
                if (issuedDate.Length == 0 && reasonsChangedNotAllowed.Count() == 0)
                {
                    allowed = true;
                }
                else
                {
                    allowed = false;
                    reasonsChangedNotAllowed.Add(POJobChangeAllowedRule.NoIssuedDate);
                }
            }
            #endregion

            return allowed;
        }


        /// <summary>
        /// Overload for callers that need only the yes or no answer; the reasons list is created
        /// here and discarded.
        /// </summary>
        public static bool IsJobChangeAllowed(Connection connection, decimal receivedAmount, string issuedDate)
        {
            List<POJobChangeAllowedRule> reasonsChangedNotAllowed = new List<POJobChangeAllowedRule>();
            return IsJobChangeAllowed(connection, receivedAmount, issuedDate, reasonsChangedNotAllowed);
        }
    }
}
