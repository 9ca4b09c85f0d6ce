using System;
using System.Collections.Generic;
using System.Linq;

using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
	/// Canada sales tax functionality
	/// </summary>
    public class CanadaSalesTax
    {
        #region "Sales Tax Functions"

        /// <summary>
        /// Get the tax rates for a province
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="province">The province to get the rates for</param>
        /// <param name="gstRate">GST tax rate for a province.</param>
        /// <param name="pstRate">PST tax rate for a province.</param>
        /// <param name="hstRate">HST tax rate for a province.</param>
        /// <param name="isPstCompounded">Is the PST compounded.</param>
        public static void GetCanadaSalesTaxRates(Connection connection, string province,
            out decimal gstRate, out decimal pstRate, out decimal hstRate, out bool isPstCompounded)
        {
            // The lookup runs in its own short transaction that is committed at once. Callers that
            // already hold a transaction should use the overload that takes it.
            using (Transaction transaction = connection.BeginTransaction())
            {
                GetCanadaSalesTaxRates(transaction, province, out gstRate, out pstRate, out hstRate, out isPstCompounded);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Get the tax rates for a province
        /// </summary>
        /// <param name="transaction">The data to use in the database</param>
        /// <param name="province">The province to get the rates for</param>
        /// <param name="gstRate">GST tax rate for a province.</param>
        /// <param name="pstRate">PST tax rate for a province.</param>
        /// <param name="hstRate">HST tax rate for a province.</param>
        /// <param name="isPstCompounded">Is the PST compounded.</param>
        public static void GetCanadaSalesTaxRates(Transaction transaction, string province,
            out decimal gstRate, out decimal pstRate, out decimal hstRate, out bool isPstCompounded)
        {
            // All outputs start at zero or false. An empty province, a province with no primary
            // code, or a missing ca_tax row returns these defaults.
            gstRate = 0;
            pstRate = 0;
            hstRate = 0;
            isPstCompounded = false;

            // Calling this with a null province throws, because only an empty string is treated as
            // "no province".
            if (province.Length > 0)
            {
                int taxCode = GetPrimaryTaxCodeForProvince(transaction, province);

                // The fields come back as one tab-separated string in the order listed. The parse
                // below has to follow that same order.
                string row = MiddleMan.GetField(transaction, "ca_tax", "gstrte,pstrte,hstrte,compnd", taxCode.ToString(), "recnum");
                if (row.Length > 0)
                {
                    // Each Str_Nxt_Stx call takes the next field off the front of row, so these
                    // lines must stay in field order.
                    gstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));
                    pstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));
                    hstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));
                    // After the three rates are taken, only the compnd value is left. PST is
                    // compounded only when that value starts with an upper-case "Y".
                    if ((row.Length > 0) && row.StartsWith("Y"))
                    {
                        isPstCompounded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Determines if the tax rates are set up for the province.
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="province">The province to determine state of</param>
        /// <returns>True if the tax rates are set up, false otherwise</returns>
        public static bool IsProvinceTaxRatesSetup(Connection connection, string province)
        {
            decimal gstRate = 0;
            decimal pstRate = 0;
            decimal hstRate = 0;
            bool isPstCompounded = false;

            GetCanadaSalesTaxRates(connection, province, out gstRate, out pstRate, out hstRate, out isPstCompounded);

            // A province counts as set up when any rate is positive. For example, GST 5 with PST 0
            // and HST 0 gives a total of 5, so the result is true.
            if ((gstRate + pstRate + hstRate) > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the sales tax rates for a tax code
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="taxCode">The tax code for which to get the rates  </param>
        /// <param name="gstRate">GST tax rate for a province.</param>
        /// <param name="pstRate">PST tax rate for a province.</param>
        /// <param name="hstRate">HST tax rate for a province.</param>
        /// <param name="isPstCompounded">Is the PST compounded.</param>
        public static void GetCanadaSalesTaxRatesForTaxCode(Connection connection, int taxCode, out decimal gstRate, out decimal pstRate,
            out decimal hstRate, out bool isPstCompounded)
        {
            // The RITC rate is read but dropped, for callers that do not need it.
            decimal ritcRate = 0;
            GetCanadaSalesTaxRatesForTaxCode(connection, taxCode, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded);
        }

        /// <summary>
        /// Get the rates for a tax code
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="taxCode">The tax code for which to get the rates  </param>
        /// <param name="gstRate">GST tax rate for a province.</param>
        /// <param name="pstRate">PST tax rate for a province.</param>
        /// <param name="hstRate">HST tax rate for a province.</param>
        /// <param name="ritcRate">Rates for a tax code.</param>
        /// <param name="isPstCompounded">Is the PST compounded.</param>
        public static void GetCanadaSalesTaxRatesForTaxCode(Connection connection, int taxCode, out decimal gstRate, out decimal pstRate,
            out decimal hstRate, out decimal ritcRate, out bool isPstCompounded)
        {
            gstRate = 0;
            pstRate = 0;
            hstRate = 0;
            ritcRate = 0;
            isPstCompounded = false;

            // A tax code of zero or less is never looked up, and all outputs keep their zero or
            // false defaults.
            if (taxCode > 0)
            {
                // Unlike the province lookup, this reads through the connection directly rather
                // than through a transaction.
                string row = MiddleMan.GetField(connection, "ca_tax", "gstrte,pstrte,hstrte,rcprte,compnd", taxCode.ToString(), "recnum");
                if (row.Length > 0)
                {
                    gstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));
                    pstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));
                    hstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));
                    // rcprte is the fourth field, so it is parsed after hstrte and before the
                    // compnd flag.
                    ritcRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));
                    if ((row.Length > 0) && row.StartsWith("Y"))
                    {
                        isPstCompounded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Get the tax rates for a vendor
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="vendor">The vendor for which to get the sales tax rates</param>
        /// <param name="gstRate">GST tax rate for a province.</param>
        /// <param name="pstRate">PST tax rate for a province.</param>
        /// <param name="hstRate">HST tax rate for a province.</param>
        /// <param name="isPstCompounded">Is the PST compounded.</param>
        public static void GetVendorCanadaSalesTaxRates(Connection connection, decimal vendor, out decimal gstRate, out decimal pstRate, out decimal hstRate, out bool isPstCompounded)
        {
            decimal ritcRate = 0;
            // This placeholder only exists to satisfy the full overload. Its value is discarded.
            bool taxCodeHasQSTPaid = false;   // QuickBooks POP Import - this value is not used but it is required because we have added this to the other 2
            // methods that are called in this one
            GetVendorCanadaSalesTaxRates(connection, vendor, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded, out taxCodeHasQSTPaid);
        }

        /// <summary>
        /// Get the tax rates for a vendor
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="vendor">The vendor for which to get the sales tax rates</param>
        /// <param name="gstRate">GST tax rate for a province.</param>
        /// <param name="pstRate">PST tax rate for a province.</param>
        /// <param name="hstRate">HST tax rate for a province.</param>
        /// <param name="isPstCompounded">Is the PST compounded.</param>
        /// <param name="taxCodeHasQSTPaid">Does the Tax code have a QST Paid Account.</param>
        public static void GetVendorCanadaSalesTaxRates(Connection connection, decimal vendor, out decimal gstRate, out decimal pstRate, out decimal hstRate, out bool isPstCompounded, out bool taxCodeHasQSTPaid)
        {
            decimal ritcRate = 0;
            // Forwards to the full connection overload and throws away the RITC rate.
            GetVendorCanadaSalesTaxRates(connection, vendor, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded, out taxCodeHasQSTPaid);
        }

        /// <summary>
        /// Get the tax rates for a vendor
        /// </summary>
        /// <param name="transaction">The data to use in the database</param>
        /// <param name="vendor">The vendor for which to get the sales tax rates</param>
        /// <param name="gstRate">GST tax rate for a province.</param>
        /// <param name="pstRate">PST tax rate for a province.</param>
        /// <param name="hstRate">HST tax rate for a province.</param>
        /// <param name="isPstCompounded">Is the PST compounded.</param>
        /// <param name="taxCodeHasQSTPaid">Does the Tax code have a QST Paid Account.</param>
        public static void GetVendorCanadaSalesTaxRates(Transaction transaction, decimal vendor,
            out decimal gstRate, out decimal pstRate, out decimal hstRate, out bool isPstCompounded, out bool taxCodeHasQSTPaid)
        {
            decimal ritcRate = 0;

            // Forwards to the full transaction overload and throws away the RITC rate.
            GetVendorCanadaSalesTaxRates(transaction, vendor, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded, out taxCodeHasQSTPaid);
        }

        /// <summary>
        /// Get the tax rates for a vendor
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="vendor">The vendor for which to get the sales tax rates</param>
        /// <param name="gstRate">GST tax rate for a province.</param>
        /// <param name="pstRate">PST tax rate for a province.</param>
        /// <param name="hstRate">HST tax rate for a province.</param>
        /// <param name="ritcRate">Rates for a tax code.</param>
        /// <param name="isPstCompounded">Is the PST compounded.</param>
        /// <param name="taxCodeHasQSTPaid">Does the Tax code have a QST Paid Account.</param>
        public static void GetVendorCanadaSalesTaxRates(Connection connection, decimal vendor, out decimal gstRate, out decimal pstRate, out decimal hstRate, out decimal ritcRate, out bool isPstCompounded, out bool taxCodeHasQSTPaid)
        {
            // Runs the full lookup in its own transaction, which is committed right after the
            // read.
            using (Transaction transaction = connection.BeginTransaction())
            {
                GetVendorCanadaSalesTaxRates(transaction, vendor, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded,  out taxCodeHasQSTPaid);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Get the tax rates for a vendor
        /// </summary>
        /// <param name="transaction">The data to use in the database</param>
        /// <param name="vendor">The vendor for which to get the sales tax rates</param>
        /// <param name="gstRate">GST tax rate for a province.</param>
        /// <param name="pstRate">PST tax rate for a province.</param>
        /// <param name="hstRate">HST tax rate for a province.</param>
        /// <param name="isPstCompounded">Is the PST compounded.</param>
        public static void GetVendorCanadaSalesTaxRates(Transaction transaction, decimal vendor, out decimal gstRate, out decimal pstRate, out decimal hstRate, out bool isPstCompounded)
        {
            decimal ritcRate = 0;
            // Both extra outputs are discarded here; only the rates and the compound flag reach
            // the caller.
            bool taxCodeHasQSTPaid = false;   // QuickBooks POP Import - this value is not used but it is required because we have added this to the other 2
            // methods that are called in this one
            GetVendorCanadaSalesTaxRates(transaction, vendor, out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded, out taxCodeHasQSTPaid);
        }

        /// <summary>
        /// Get the tax rates for a vendor
        /// </summary>
        /// <param name="transaction">The data to use in the database</param>
        /// <param name="vendor">The vendor for which to get the sales tax rates</param>
        /// <param name="gstRate">GST tax rate for a province.</param>
        /// <param name="pstRate">PST tax rate for a province.</param>
        /// <param name="hstRate">HST tax rate for a province.</param>
        /// <param name="ritcRate">Rates for a tax code.</param>
        /// <param name="isPstCompounded">Is the PST compounded.</param>
        /// <param name="taxCodeHasQSTPaid">Does the Tax code have a QST Paid Account.</param>
        public static void GetVendorCanadaSalesTaxRates(Transaction transaction, decimal vendor, out decimal gstRate, out decimal pstRate,
            out decimal hstRate, out decimal ritcRate, out bool isPstCompounded, out bool taxCodeHasQSTPaid)
        {
            gstRate = 0;
            pstRate = 0;
            hstRate = 0;
            ritcRate = 0;
            isPstCompounded = false;
            taxCodeHasQSTPaid = false;

            // A vendor number of zero or less skips every lookup, and the outputs keep their
            // defaults.
            if (vendor > 0)
            {
                // A vendor with no tax code of its own falls back to the primary code for the
                // vendor's province.
                int taxCode = GetVendorTaxCode(transaction, vendor);
                if (taxCode > 0)
                {
                    // qtpdac is requested first, so it has to be parsed before the four rates.
                    string row = MiddleMan.GetField(transaction, "ca_tax", "qtpdac,gstrte,pstrte,hstrte,rcprte,compnd", taxCode.ToString(), "recnum");
                    if (row.Length > 0)
                    {
                        decimal qtpdac = 0;
                        qtpdac = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));

                        // Any positive qtpdac value counts as having a QST paid account.
                        if (qtpdac > 0)
                        {
                            taxCodeHasQSTPaid = true;
                        }
                        else
                        {
                            taxCodeHasQSTPaid = false;
                        }
                        gstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));
                        pstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));
                        hstRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));
                        ritcRate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));

                        // When the tax code has a QST paid account, the RITC rate is forced to
                        // zero even if one is stored.
                        if (taxCodeHasQSTPaid == true)
                        {
                            ritcRate = 0;  // we don't want to have a ritc rate if the tax code has a QST Paid Account - QuickBooks Canada POP Import
                        }

                        // Only the compnd field is left at this point. A leading "Y" marks PST as
                        // compounded.
                        if ((row.Length > 0) && row.StartsWith("Y"))
                        {
                            isPstCompounded = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the tax code for a vendor
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="vendor">The vendor for which to get the tax code</param>
        /// <returns>The tax code for the vendor</returns>
        public static int GetVendorTaxCode(Connection connection, decimal vendor)
        {
            int taxCode = 0;
            using (Transaction transaction = connection.BeginTransaction())
            {
                // Reads the vendor's own tax code and its province together, as tab-separated
                // fields in that order.
                string row = MiddleMan.GetField(transaction, "actpay", "taxcde,state_", vendor.ToString(), "recnum");
                // Verify returned value is an integer.
                taxCode = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));
                // The province is only used when the vendor's own tax code parses to zero.
                string province = MBString.Str_Nxt_Stx(ref row, "\t");
                if ((taxCode == 0) && (province.Length > 0))
                {
                    // A province with no primary tax code gives back zero, and zero is returned
                    // as-is.
                    taxCode = GetPrimaryTaxCodeForProvince(transaction, province);
                }
                transaction.Commit();
            }
            return taxCode;
        }

        /// <summary>
        /// Get the tax code
        /// </summary>
        /// <param name="transaction">The data to use in the database</param>
        /// <param name="vendor">The vendor for which to get the tax code</param>
        /// <returns>The tax code for the vendor</returns>
        public static int GetVendorTaxCode(Transaction transaction, decimal vendor)
        {
            int taxCode = 0;
            string province = string.Empty;

            // Same lookup as the connection overload, but run inside the caller's transaction,
            // which is not committed here.
            string row = MiddleMan.GetField(transaction, "actpay", "taxcde,state_", vendor.ToString(), "recnum");
            // Verify returned value is an integer.
            taxCode = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref row, "\t"));
            // The province is the second field, taken only after the tax code has been consumed
            // from row.
            province = MBString.Str_Nxt_Stx(ref row, "\t");
            if ((taxCode == 0) && (province.Length > 0))
            {
                taxCode = GetPrimaryTaxCodeForProvince(transaction, province);
            }

            return taxCode;
        }

        /// <summary>
        /// Get the tax code for a province
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="province">The province for which to find the tax code for.</param>
        /// <returns>The tax code for the province</returns>
        public static int GetPrimaryTaxCodeForProvince(Connection connection, string province)
        {
            int taxCode = 0;
            using (Transaction transaction = connection.BeginTransaction())
            {
                taxCode = GetPrimaryTaxCodeForProvince(transaction, province);
                transaction.Commit();
            }
            return taxCode;
        }

        /// <summary>
        /// Get the tax code for a province
        /// </summary>
        /// <param name="transaction">The data to use in the database</param>
        /// <param name="province">The province for which to find the tax code for.</param>
        /// <returns>The tax code for the province</returns>
        public static int GetPrimaryTaxCodeForProvince(Transaction transaction, string province)
        {
            int taxCode = 0;
            // Calling this with a null province throws. An empty province returns zero without
            // querying.
            if (province.Length > 0)
            {
                // The match ignores case on both sides, and quotes in the province are doubled.
                // Order By recnum means that if several primary rows exist, the lowest recnum is
                // chosen.
                string whereClause = "Select recnum from ca_tax Where UPPER(prvabr) = '" + province.ToUpper().Replace("'", "''") + " ' And Upper(isprim) = 'Y ' Order By recnum";
                string[] row = new string[2];

                RowData taxCodeList = MiddleMan.ReadData(transaction, whereClause);
                List<string> taxList = taxCodeList.GetFieldData();
                if (taxList.Count > 0)
                {
                    // There should only be one record in this list as all provinces should only have 1 primary
                    row = MBString.ConvertToStringArray(taxList[0]);
                    // row[1] holds the recnum. A non-numeric value would fall to whatever
                    // Str_Num_Val returns for it.
                    taxCode = (int)MBString.Str_Num_Val(row[1]);
                }
            }
            return taxCode;
        }

        /// <summary>
        /// Determines if any of the taxcodes in the system have a province of QC
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <returns>boolean value indicating if Quebec is set up</returns>
        public static bool TaxSetupHasQuebec(Connection connection)
        {
            // The match ignores case, and the literal keeps the same trailing space as the other
            // ca_tax queries.
            string whereClause = "Select recnum from ca_tax Where UPPER(prvabr) = 'QC '";
            return MiddleMan.ReadData(connection, whereClause).Count() > 0;
        }

        /// <summary>
        /// Determines if any of the taxcodes in the system are set up for a Province that uses QST Paid Account.
        /// </summary>
        /// <param name="database">The database to read from</param>
        /// <returns>boolean value indicating if any Province in tax code setup requires Paid Account</returns>
        public static bool TaxSetupHasQSTPaidAccount(Database database)
        {
            bool returnVal = false;
            string whereClause = "Select qtpdac from ca_tax Where UPPER(prvabr) = 'QC '";
            string[] row = new string[2];
            RowData taxCodeList = MiddleMan.ReadData(database, whereClause);
            List<string> taxList = taxCodeList.GetFieldData();
            foreach (string list in taxList)
            {
                row = MBString.ConvertToStringArray(list);
                // Once one QC row with a non-empty qtpdac is found, later rows cannot reset the
                // result to false.
                if (!returnVal)
                {
                    // This tests only for a non-empty value, not for a positive one, so a stored
                    // "0" still counts as a paid account.
                    returnVal = row[1].Length > 0;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// IsTaxCodeForHST determines if a tax code has an HST rate
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="taxCode">int value representing the Tax Code</param>
        /// <returns>Boolean indicated if the HST rate is greater than zero</returns>
        public static bool IsTaxCodeForHST(Connection connection, int taxCode)
        {
            // A missing tax code gives an empty field, which is treated as no HST.
            return (MBString.Str_Num_Val(MiddleMan.GetField(connection, "ca_tax", "hstrte", taxCode.ToString(), "recnum")) > 0);
        }

        /// <summary>
        /// IsTaxCodeForQuebec determines if a tax code has a province of Quebec
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="taxCode">int value representing the Tax Code</param>
        /// <returns>Boolean indicated if the province is Quebec (QC)</returns>
        public static bool IsTaxCodeForQuebec(Connection connection, int taxCode)
        {
            // This is an exact match on "QC" after upper-casing, so any padding around the stored
            // value would make it fail.
            return (MiddleMan.GetField(connection, "ca_tax", "prvabr", taxCode.ToString(), "recnum").ToUpper() == "QC");
        }

        /// <summary>
        /// DoesTaxCodeHaveRITC determines if a tax code has an RITC rate
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="taxCode">int value representing the Tax Code</param>
        /// <returns>Boolean indicated if the RITC rate is greater than zero</returns>
        public static bool DoesTaxCodeHaveRITC(Connection connection, int taxCode)
        {
            // The tax code has an RITC rate only when rcprte is strictly positive.
            return (MBString.Str_Num_Val(MiddleMan.GetField(connection, "ca_tax", "rcprte", taxCode.ToString(), "recnum")) > 0);
        }

        /// <summary>
        /// CanadaTaxCodeHasQSTPaidAccount determines if a tax code has QST Paid Account
        /// </summary>
        /// <param name="connection">The connection to the database</param>
        /// <param name="taxCode">int value representing the Tax Code</param>
        /// <returns>Boolean indicated if the province uses QST Paid Account is greater than zero</returns>
        public static bool CanadaTaxCodeHasQSTPaidAccount(Connection connection, int taxCode)
        {
            // A QST paid account is present only when qtpdac is a positive number.
            return (MBString.Str_Num_Val(MiddleMan.GetField(connection, "ca_tax", "qtpdac", taxCode.ToString(), "recnum")) > 0);
        }

        /// <summary>
        /// CanadaTaxCodeHasQSTPaidAccount determines if a tax code has QST Paid Account
        /// </summary>
        /// <param name="transaction">The data to use in the database</param>
        /// <param name="taxCode">int value representing the Tax Code</param>
        /// <returns>Boolean indicated if the province uses QST Paid Account is greater than zero</returns>
        public static bool CanadaTaxCodeHasQSTPaidAccount(Transaction transaction, int taxCode)
        {
            // Same check as the connection overload, but read inside the caller's transaction.
            return (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "ca_tax", "qtpdac", taxCode.ToString(), "recnum")) > 0);
        }
        #endregion
    }
}
