/*
 * Turns payroll database rows into the state and local wage figures, the company record and the
 * ACA data that QueryManager reports. GetSdiSuiStatesForEmployee supplies the state lists that
 * CalculateStateWageAmounts expands into SUI and SDI wages. ApplyMaxToTaxableSuiWages and
 * ApplyMaxToTaxableSdiWages cap those wages against running remaining balances. GetLocalWages
 * fills a locale dictionary through DetermineLocalWages and AddToLocalWages, and its dictionary
 * and detail flag match the inputs of CalculateLocalWageAmounts. Every query follows the same
 * pattern: open with Dbs_Opn_Qry, read with Dbs_Nxt_Qry while the status is non-zero, then close
 * with Dbs_Cls_Qry. The methods share _dataPath, the Adds/Deducts key sets and the
 * _suiWageMax/_sdiWageMax tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.IxteDex.BusinessObjects.Payroll;
using ZalriRix.DB;
using ZalriRix.NumberUtilities;
using ZalriRix.PayrollTax;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;


namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        #region Utility Methods

        /// <summary>
        /// Each SUI state starts at grossPay, then each adjustment whose key is in AddsForSuiWage
        /// is added and each whose key is in DeductsForSuiWage is subtracted; SDI states follow the
        /// same steps with the SDI sets. For example, grossPay 1000 and an adjustment {5: 50}, with
        /// 5 in AddsForSuiWage, gives 1050 for every SUI state. Dictionary.Add throws if a state is
        /// repeated in a list or is already in the passed-in dictionary.
        /// </summary>
        private void CalculateStateWageAmounts(Dictionary<Int32, decimal> wageAdjusts, decimal grossPay, Int32 payType,
                                               string headerState, List<string> empSuiStates, List<string> empSdiStates,
                                               ref Dictionary<string, decimal> suiWages,
                                               ref Dictionary<string, decimal> taxableSuiWages,
                                               ref Dictionary<string, decimal> sdiWages,
                                               ref Dictionary<string, decimal> taxableSdiWages)
        {
            // Returns before anything is added, so all four dictionaries stay exactly as the
            // caller passed them, and the taxable ones are not replaced.
            if (payType == 6 && headerState == "NJ")
                return;

            foreach (string state in empSuiStates)
            {
                // SUI Wages
                suiWages.Add(state, grossPay);

                // An adjustment key found in both the add set and the deduct set cancels itself
                // out.
                foreach (KeyValuePair<Int32, decimal> wageAdjust in wageAdjusts)
                {
                    if (this.AddsForSuiWage.Contains(wageAdjust.Key))
                        suiWages[state] = suiWages[state] + wageAdjust.Value;

                    if (this.DeductsForSuiWage.Contains(wageAdjust.Key))
                        suiWages[state] = suiWages[state] - wageAdjust.Value;
                }
            }

            foreach (string state in empSdiStates)
            {
                sdiWages.Add(state, grossPay);

                foreach (KeyValuePair<Int32, decimal> wageAdjust in wageAdjusts)
                {
                    if (this.AddsForSdiWage.Contains(wageAdjust.Key))
                        sdiWages[state] = sdiWages[state] + wageAdjust.Value;

                    if (this.DeductsForSdiWage.Contains(wageAdjust.Key))
                        sdiWages[state] = sdiWages[state] - wageAdjust.Value;
                }
            }


            // Taxable State wages == Wages
            taxableSuiWages = new Dictionary<string, decimal>(suiWages);

            // Both taxable dictionaries are new copies, so when the ApplyMax methods later cap the
            // taxable values, suiWages and sdiWages keep their uncapped amounts.
            taxableSdiWages = new Dictionary<string, decimal>(sdiWages);
        }

        /// <summary>
        /// Each locale's taxable wage starts at its own amount. Without local tax detail, each add
        /// or deduct adjustment is spread in proportion to localAmount / grossPay, and each share
        /// goes through MBNumber.Rnd_Num with 2. For example, localAmount 400, grossPay 1000 and a
        /// 50 add-adjustment give a ratio of 0.4 and add 20. Keys keep their sign from
        /// AddToLocalWages.
        /// </summary>
        private void CalculateLocalWageAmounts(Dictionary<Int32, decimal> wageAdjusts, Dictionary<Int32, decimal> localWages,
                                               decimal grossPay, out Dictionary<Int32, decimal> taxableLocalWage, bool hasLocalTaxDetail)
        {

            // Assigned before the loop, so an empty localWages still yields an empty, non-null
            // result.
            taxableLocalWage = new Dictionary<int, decimal>();
            decimal percentageForDistribution = 1;

            foreach (KeyValuePair<Int32, decimal> localWage in localWages)
            {
                Int32 localeCode = localWage.Key;
                decimal localAmount = localWage.Value;

                taxableLocalWage.Add(localeCode, localAmount);

                // Reset on every locale so one locale's ratio is not carried into the next.
                percentageForDistribution = 1;

                // When either amount is zero or negative, the ratio stays 1 and the locale
                // receives each adjustment in full.
                if (localAmount > 0 && grossPay > 0)
                    percentageForDistribution = localAmount / grossPay;

                // With local tax detail, the detail amounts are used as-is and no adjustments are
                // spread.
                if (!hasLocalTaxDetail)
                {
                    foreach (KeyValuePair<Int32, decimal> wageAdjust in wageAdjusts)
                    {
                        if (this.AddsForLocalWage.Contains(wageAdjust.Key))
                            taxableLocalWage[localeCode] = taxableLocalWage[localeCode] + MBNumber.Rnd_Num(wageAdjust.Value * percentageForDistribution, 2);

                        if (this.DeductsForLocalWage.Contains(wageAdjust.Key))
                            taxableLocalWage[localeCode] = taxableLocalWage[localeCode] - MBNumber.Rnd_Num(wageAdjust.Value * percentageForDistribution, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Collects the clcnum value of every empqtd row for the employee, duplicates included,
        /// converted to Int32. It returns an empty list when there are no rows.
        /// </summary>
        private List<Int32> GetEmployeeCalcs(decimal employeeRecord)
        {
            List<Int32> calcList = new List<Int32>();

            Int32 TranStatus = 0;
            Int32 resFlg = 0;
            Int32 LastQry = 0;
            String fieldList = "clcnum";

            string selectStmt = "Select " + fieldList + " From empqtd Where empqtd.recnum = " +
                                employeeRecord.ToString();

            // The results array is read from index 1, so it holds one more slot than the field
            // list has fields.
            string[] queryResults = new string[2];
            Int32[] queryCount = new Int32[4];
            string[] queryStr = new string[4];
            TranStatus = CBFunctions.Dbs_Opn_Qry(0, _dataPath, selectStmt, queryResults, ref fieldList, ref LastQry, ref queryCount, ref queryStr, ref resFlg);
            while (TranStatus != 0)
            {
                calcList.Add((Int32)MBString.Str_Num_Val(queryResults[1]));

                TranStatus = CBFunctions.Dbs_Nxt_Qry(0, queryResults, fieldList, LastQry, queryCount, queryStr);
            }
            TranStatus = CBFunctions.Dbs_Cls_Qry(ref LastQry, queryStr);

            return calcList;
        }

        /// <summary>
        /// Joins the employee's empqtd rows to payded through clcnum and keeps only tax types 9 and
        /// 10. Only rows whose active flag is "Y" count. Type 9 states go to suiStates and every
        /// other kept row goes to sdiStates, each state listed once.
        /// </summary>
        private void GetSdiSuiStatesForEmployee(decimal employeeRecord, out List<string> sdiStates, out List<string> suiStates)
        {
            sdiStates = new List<string>();
            suiStates = new List<string>();

            Int32 TranStatus = 0;
            Int32 resFlg = 0;
            Int32 LastQry = 0;
            String fieldList = "payded.taxste,empqtd.active,payded.taxtyp";

            // The employee record is a decimal, and its ToString text is placed straight into the
            // where clause.
            string selectStmt = "Select " + fieldList + " From empqtd,payded,empqtd inner join payded on empqtd.clcnum = payded.recnum Where empqtd.recnum = " + employeeRecord.ToString() + " and (payded.taxtyp = 9 or payded.taxtyp = 10)";

            string[] queryResults = new string[4];
            Int32[] queryCount = new Int32[4];
            string[] queryStr = new string[4];
            TranStatus = CBFunctions.Dbs_Opn_Qry(0, _dataPath, selectStmt, queryResults, ref fieldList, ref LastQry, ref queryCount, ref queryStr, ref resFlg);
            while (TranStatus != 0)
            {
                if (queryResults[2] == "Y")
                {
                    if (MBString.Str_Num_Val(queryResults[3]) == 9)
                    {
                        if (!suiStates.Contains(queryResults[1]))
                            suiStates.Add(queryResults[1]);
                    }
                    else
                    {
                        if (!sdiStates.Contains(queryResults[1]))
                            sdiStates.Add(queryResults[1]);
                    }
                }

                TranStatus = CBFunctions.Dbs_Nxt_Qry(0, queryResults, fieldList, LastQry, queryCount, queryStr);
            }
            TranStatus = CBFunctions.Dbs_Cls_Qry(ref LastQry, queryStr);
        }

        /// <summary>
        /// The header state's wage starts at headerGross, plus AddsForStateWage adjustments and
        /// minus DeductsForStateWage adjustments. Each other state returned from tmcddd rows joined
        /// to payded tax type 7 gets its stewge amount, which is also subtracted from the header
        /// state unless the header is KY. For example, gross 1000 with a 300 row for another state
        /// leaves the header at 700 and the other state at 300; with a KY header it stays at 1000.
        /// </summary>
        private void GetStateWages(int recordNumber, Int32 payType, string headerState, decimal headerGross,
                                   Dictionary<Int32, decimal> wageAdjusts, out Dictionary<string, decimal> taxableStateWages)
        {
            Int32 TranStatus = 0;
            Int32 resFlg = 0;
            Int32 LastQry = 0;

            taxableStateWages = new Dictionary<string, decimal>();

            decimal stateWages = headerGross;

            foreach (KeyValuePair<Int32, decimal> wageAdjust in wageAdjusts)
            {

                if (this.AddsForStateWage.Contains(wageAdjust.Key))
                    stateWages += wageAdjust.Value;

                if (this.DeductsForStateWage.Contains(wageAdjust.Key))
                    stateWages -= wageAdjust.Value;

            }

            // This pay type in NJ records a zero header-state wage, but other-state rows are still
            // added and subtracted below.
            if (payType == 6 && headerState == "NJ")
                taxableStateWages.Add(headerState, 0.00m);
            else
                taxableStateWages.Add(headerState, stateWages);

            string fieldList = "payded.taxste,tmcddd.stewge,";

            string selectStmt = "Select " + fieldList + " from tmcddd,payded,tmcddd inner join payded on tmcddd.clcnum = payded.recnum where tmcddd.recnum = " + recordNumber.ToString() + " And payded.taxtyp = 7";

            // Sized for two fields plus the unused index 0.
            string[] queryResults = new string[3];
            Int32[] queryCount = new Int32[3];
            string[] queryStr = new string[3];
            TranStatus = CBFunctions.Dbs_Opn_Qry(0, _dataPath, selectStmt, queryResults, ref fieldList, ref LastQry, ref queryCount, ref queryStr, ref resFlg);
            while (TranStatus != 0)
            {
                // Rows for the header state itself are skipped, so its value stays the one
                // computed from gross. A second row for the same other state makes Add throw.
                if (queryResults[1] != headerState)
                {
                    taxableStateWages.Add(queryResults[1], MBString.Str_Num_Val(queryResults[2]));
                    if (headerState != "KY")
                        taxableStateWages[headerState] = taxableStateWages[headerState] - MBString.Str_Num_Val(queryResults[2]);
                }

                TranStatus = CBFunctions.Dbs_Nxt_Qry(0, queryResults, fieldList, LastQry, queryCount, queryStr);
            }

            TranStatus = CBFunctions.Dbs_Cls_Qry(ref LastQry, queryStr);
        }


        /// <summary>
        /// Reads tmcdtx local detail for the pay record first. When the open status is -1, those
        /// rows alone fill localWages and hasLocalTaxDetail is set to true. Otherwise the flag
        /// keeps the caller's value, and only pay types 3, 4 and 6 are spread across locales from
        /// time card lines, or from gross pay when there are none. Any other pay type leaves
        /// localWages empty.
        /// </summary>
        private void GetLocalWages(int payRecNumber, out Dictionary<Int32, decimal> localWages, ref bool hasLocalTaxDetail)
        {
            localWages = new Dictionary<int, decimal>();
            string localeResString = string.Empty;
            Int32 IPos = 0;
            Int32 IPos2 = 0;
            Int32 LastQry = 0, TranStatus = 0;
            Int32 resFlg = 0;
            string fieldList = "locale,resloc,wgettl,effrte";

            string selectStmt = "Select " + fieldList + " from tmcdtx where recnum = " + payRecNumber.ToString();

            string[] queryResults = new string[5];
            Int32[] queryCount = new Int32[2];
            string[] queryStr = new string[2];

            TranStatus = CBFunctions.Dbs_Opn_Qry(0, _dataPath, selectStmt, queryResults, ref fieldList, ref LastQry, ref queryCount, ref queryStr, ref resFlg);
            if (TranStatus == -1)
            {
                hasLocalTaxDetail = true;
                while (TranStatus != 0)
                {
                    // The columns are read in field-list order: site locale, resident locale, wage
                    // total and effective rate. The rate only decides whether the resident locale
                    // gets a matching share.
                    Int32 siteLocale = (Int32)MBString.Str_Num_Val(queryResults[1]);
                    Int32 residentLocale = (Int32)MBString.Str_Num_Val(queryResults[2]);
                    decimal wages = MBString.Str_Num_Val(queryResults[3]);
                    decimal residualResidentRate = MBString.Str_Num_Val(queryResults[4]);

                    DetermineLocalWages(ref localWages, siteLocale, residentLocale, wages, residualResidentRate);

                    TranStatus = CBFunctions.Dbs_Nxt_Qry(0, queryResults, fieldList, LastQry, queryCount, queryStr);
                }

                TranStatus = CBFunctions.Dbs_Cls_Qry(ref LastQry, queryStr);
                return;
            }


            // Dbs_Get_Fld returns the fields as tab-separated text, and each Str_Nxt_Stx call
            // consumes the next one through ref val, so the reads must follow the field-list
            // order.
            string val = CBFunctions.Dbs_Get_Fld(_dataPath, "payrec", "empnum,grspay,paytyp,salary,ttlhrs", payRecNumber.ToString(), "recnum");
            decimal empnum = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref val, "\t"));
            decimal grspay = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref val, "\t"));
            Int32 paytyp = (Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref val, "\t"));
            decimal salary = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref val, "\t"));
            decimal ttlhrs = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref val, "\t"));

            if (paytyp == 3 || paytyp == 4 || paytyp == 6)
            {
                decimal fixedRateAdjustment = 0;

                if (salary > 0 && ttlhrs > 0)
                {
                    // This per-hour figure is subtracted from every hourly line. For example,
                    // salary 800 over 40 hours gives 20, so a line at rate 25 for 8 hours yields
                    // 25*8 - 20*8 = 40.
                    fixedRateAdjustment = salary / ttlhrs;
                }


                // The employee's home locale acts as the resident locale for every line and
                // replaces a line locale of 0.
                Int32 homeLocale = (Int32)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(_dataPath, "employ", "loctax", empnum.ToString(), "recnum"));

                fieldList = "tmcdln.loctax,tmcdln.paytyp,tmcdln.payrte,tmcdln.hrswrk,tmcdln.bensub,tmcdln.pieces,tmcdln.pcerte";
                selectStmt = "Select " + fieldList + " From tmcdln Where recnum = " + payRecNumber.ToString();

                queryResults = new string[8];
                queryCount = new Int32[2];
                queryStr = new string[2];

                // The query variables are reset because they still hold the state of the closed
                // tmcdtx query.
                LastQry = 0;
                resFlg = 0;
                TranStatus = CBFunctions.Dbs_Opn_Qry(0, _dataPath, selectStmt, queryResults, ref fieldList, ref LastQry, ref queryCount, ref queryStr, ref resFlg);
                if (TranStatus != 0)
                {
                    while (TranStatus != 0)
                    {
                        Int32 locale = (Int32)MBString.Str_Num_Val(queryResults[1]);

                        if (locale == 0)
                            locale = homeLocale;

                        if (locale > 0)
                        {
                            // IndexOf returns -1 when a parenthesis is missing, so adding 1 makes
                            // 0 mean "not found". A description with a parenthesized list spreads
                            // the line to each listed locale instead of the line's own locale.
                            localeResString = CBFunctions.Dbs_Get_Fld(_dataPath, "loctax", "dscrpt", locale.ToString(), "recnum");
                            IPos = localeResString.IndexOf('(') + 1;
                            IPos2 = localeResString.IndexOf(')') + 1;

                            decimal wages = 0;
                            if (IPos > 0 && IPos2 > IPos)
                            {
                                // Takes the text between the parentheses; for example, "X (12,15)"
                                // becomes "12,15".
                                localeResString = localeResString.Substring(IPos, IPos2 - IPos - 1);
                                while (localeResString.Length > 0)
                                {
                                    // The loop depends on Str_Nxt_Str removing each
                                    // comma-separated piece from localeResString until the string
                                    // is empty.
                                    locale = (Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref localeResString, ","));
                                    // Listed locale numbers with no loctax record are skipped.
                                    if (CBFunctions.Dbs_Rcd_Ext(_dataPath, "loctax", locale.ToString(), "recnum") != 0)
                                    {
                                        Int32 paytyp_tmcdln = (Int32)MBString.Str_Num_Val(queryResults[2]);

                                        // Pay line types 1 to 6 use rate times hours less the
                                        // fixed-rate share, type 7 uses piece rate times pieces,
                                        // and type 9 takes the rate field as the amount. Any other
                                        // type leaves wages unchanged, and amounts of zero or less
                                        // are not recorded.
                                        switch (paytyp_tmcdln)
                                        {
                                            case 1:
                                            case 2:
                                            case 3:
                                            case 4:
                                            case 5:
                                            case 6:
                                                wages = ((MBString.Str_Num_Val(queryResults[3]) * MBString.Str_Num_Val(queryResults[4])) - (fixedRateAdjustment * MBString.Str_Num_Val(queryResults[4])));
                                                break;
                                            case 7:
                                                wages = MBString.Str_Num_Val(queryResults[7]) * MBString.Str_Num_Val(queryResults[6]);
                                                break;
                                            case 9:
                                                wages = MBString.Str_Num_Val(queryResults[3]);
                                                break;
                                            default:
                                                break;
                                        }
                                        if (wages > 0)
                                        {
                                            // A residual rate of 0 means only the site locale is
                                            // credited, never an extra resident share.
                                            DetermineLocalWages(ref localWages, locale, homeLocale, wages, 0);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without a parenthesized list, the line is credited to its own
                                // locale with the same pay-type rules as the list branch.
                                Int32 paytyp_tmcdln = (Int32)MBString.Str_Num_Val(queryResults[2]);

                                switch (paytyp_tmcdln)
                                {
                                    case 1:
                                    case 2:
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 6:
                                        wages = ((MBString.Str_Num_Val(queryResults[3]) * MBString.Str_Num_Val(queryResults[4])) - (fixedRateAdjustment * MBString.Str_Num_Val(queryResults[4])));
                                        break;
                                    case 7:
                                        wages = MBString.Str_Num_Val(queryResults[7]) * MBString.Str_Num_Val(queryResults[6]);
                                        break;
                                    case 9:
                                        wages = MBString.Str_Num_Val(queryResults[3]);
                                        break;
                                    default:
                                        break;
                                }
                                if (wages > 0)
                                {
                                    DetermineLocalWages(ref localWages, locale, homeLocale, wages, 0);
                                }
                            }

                        }
                        TranStatus = CBFunctions.Dbs_Nxt_Qry(0, queryResults, fieldList, LastQry, queryCount, queryStr);
                    }

                    TranStatus = CBFunctions.Dbs_Cls_Qry(ref LastQry, queryStr);
                    return;
                }
                else if (homeLocale > 0)
                {
                    // With no time card lines, the whole gross pay goes to the home locale, which
                    // is passed as both site and resident.
                    Int32 locale = homeLocale;
                    DetermineLocalWages(ref localWages, locale, homeLocale, grspay, 0);
                }

            }

        }



        /// <summary>
        /// Decides whether the site locale belongs to the resident locale. It does if the
        /// resident's description lists the site inside parentheses, or, with no list, if the two
        /// numbers are equal. Wages go to the site locale, and a locale outside the resident group
        /// with a positive residual rate also credits the same wages to the resident locale. For
        /// example, site 12 and resident 20 with rate 0.5 give {-12: w, 20: w}.
        /// </summary>
        private void DetermineLocalWages(ref Dictionary<Int32, decimal> localWages, Int32 siteLocale, Int32 residentLocale, decimal wages, decimal residualResidentRate)
        {
            bool siteInResidentLocale = false;

            string residentLocaleResString = CBFunctions.Dbs_Get_Fld(_dataPath, "loctax", "dscrpt", residentLocale.ToString(), "recnum");
            Int32 residentPos = residentLocaleResString.IndexOf('(') + 1;
            Int32 residentPos2 = residentLocaleResString.IndexOf(')') + 1;
            if (residentPos > 0 && residentPos2 > residentPos)
            {
                residentLocaleResString = residentLocaleResString.Substring(residentPos, residentPos2 - residentPos - 1);
                string[] localeRes = residentLocaleResString.Split(',');

                foreach (string res in localeRes)
                {
                    // Each listed piece is converted with Str_Num_Val before comparing; the first
                    // match ends the search.
                    if (siteLocale == (Int32)MBString.Str_Num_Val(res))
                    {
                        siteInResidentLocale = true;
                        break;
                    }
                }
            }
            else
            {
                // With no parenthesized list, only an exact locale match counts as resident.
                siteInResidentLocale = siteLocale == residentLocale;
            }

            AddToLocalWages(ref localWages, siteLocale, wages, siteInResidentLocale);

            // if we have a rate for them in the resident of other location we need to add them to this
            // cause the 2 rates will be totaled.  Basically we need the same wages breakdown so that
            // the total rates add up to the total wage amount
            if (!siteInResidentLocale && residualResidentRate > 0)
            {
                AddToLocalWages(ref localWages, residentLocale, wages, true);
            }
        }




        /// <summary>
        /// Non-resident wages are stored under the negated locale number, so one locale can hold
        /// separate resident and non-resident totals. Amounts for an existing key accumulate; for
        /// example, adding 100 twice as non-resident to locale 12 gives {-12: 200}.
        /// </summary>
        private void AddToLocalWages(ref Dictionary<Int32, decimal> localWages, Int32 locale, decimal amount, bool IsResidentWage)
        {

            if (!IsResidentWage)
                locale = -locale;

            if (localWages.ContainsKey(locale))
                localWages[locale] = localWages[locale] + amount;
            else

                localWages.Add(locale, amount);
        }


        /// <summary>
        /// Only states found in _suiWageMax are capped; other states keep their full taxable wage.
        /// The first time a state is seen, its remaining balance is the maximum less the capped
        /// wage; later calls cap against that balance and reduce it. For example, max 7000,
        /// remaining 500 and taxable 1200 give taxable 500 and remaining 0, so any later wage for
        /// that state becomes 0.
        /// </summary>
        private void ApplyMaxToTaxableSuiWages(ref Dictionary<string, decimal> taxableSuiWages, ref Dictionary<string, decimal> suiWageMaxRemaining)
        {
            for (int i = 0; i < taxableSuiWages.Count; i++)
            {
                KeyValuePair<string, decimal> taxableSuiWageOnSiteState = taxableSuiWages.ElementAt(i);

                string state = taxableSuiWageOnSiteState.Key;

                if (_suiWageMax.ContainsKey(state))
                {

                    if (suiWageMaxRemaining.ContainsKey(state))
                    {
                        // Compares the value captured before assignment, which is still the
                        // uncapped wage.
                        if (taxableSuiWageOnSiteState.Value > suiWageMaxRemaining[state])
                            taxableSuiWages[state] = suiWageMaxRemaining[state];

                        suiWageMaxRemaining[state] = suiWageMaxRemaining[state] - taxableSuiWages[state];
                    }
                    else
                    {
                        if (taxableSuiWageOnSiteState.Value > _suiWageMax[state])
                            taxableSuiWages[state] = _suiWageMax[state];

                        suiWageMaxRemaining.Add(state, _suiWageMax[state] - taxableSuiWages[state]);
                    }
                }

            }
        }

        /// <summary>
        /// Uses the same running-remaining cap as the SUI method, applied to SDI wages with
        /// _sdiWageMax and its own remaining-balance dictionary.
        /// </summary>
        private void ApplyMaxToTaxableSdiWages(ref Dictionary<string, decimal> taxableSdiWages, ref Dictionary<string, decimal> sdiWageMaxRemaining)
        {
            for (int i = 0; i < taxableSdiWages.Count; i++)
            {
                KeyValuePair<string, decimal> taxableSdiWageOnSiteState = taxableSdiWages.ElementAt(i);

                string state = taxableSdiWageOnSiteState.Key;

                if (_sdiWageMax.ContainsKey(state))
                {

                    if (sdiWageMaxRemaining.ContainsKey(state))
                    {
                        if (taxableSdiWageOnSiteState.Value > sdiWageMaxRemaining[state])
                            taxableSdiWages[state] = sdiWageMaxRemaining[state];

                        sdiWageMaxRemaining[state] = sdiWageMaxRemaining[state] - taxableSdiWages[state];
                    }
                    else
                    {
                        if (taxableSdiWageOnSiteState.Value > _sdiWageMax[state])
                            taxableSdiWages[state] = _sdiWageMax[state];

                        sdiWageMaxRemaining.Add(state, _sdiWageMax[state] - taxableSdiWages[state]);
                    }
                }

            }
        }
        #endregion

        #region Record Creation Methods

        /// <summary>
        /// Reads one tab-separated company row and maps fields 0 to 8 in field-list order, so the
        /// split must yield at least nine entries. US output labels fields as state, zip and FEIN.
        /// Canada output uses province, postal code and the CRA payroll number and adds a country
        /// code. Any other country returns an empty map.
        /// </summary>
        private CMPMap CreateCMPRecord(int numberOfEmployees)
        {
            CMPMap cmpMap = new CMPMap();

            string fieldList = "cmpany.cmpnme,cmpany.cmpad1,cmpany.cmpad2,cmpany.ctynme,cmpany.state_,cmpany.zipcde,cmpany.phnnum,cmpany.faxnum,cmpany.e_mail";

            string val = CBFunctions.Dbs_Get_Fld(_dataPath, "cmpany", fieldList, string.Empty, string.Empty);


            string[] fields = val.Split(char.Parse("\t"));

            if (ReportingCountry == Country.US)
            {
                cmpMap.SetData(eCMP.Country, "United States");
                cmpMap.SetData(eCMP.BusinessName, fields[0]);
                cmpMap.SetData(eCMP.AddressLineOne, fields[1]);
                cmpMap.SetData(eCMP.AddressLineTwo, fields[2]);
                cmpMap.SetData(eCMP.City, fields[3]);
                cmpMap.SetData(eCMP.State, fields[4]);
                cmpMap.SetData(eCMP.Zip, fields[5]);
                cmpMap.SetData(eCMP.Telephone, fields[6]);
                cmpMap.SetData(eCMP.Fax, fields[7]);
                cmpMap.SetData(eCMP.FEIN, CompanyID);
                cmpMap.SetData(eCMP.NoOfEmployees, numberOfEmployees.ToString());
                cmpMap.SetData(eCMP.Email, fields[8]);
            }
            else if (ReportingCountry == QueryManager.Country.Canada)
            {
                cmpMap.SetData(eCMP.Country, "Canada");
                cmpMap.SetData(eCMP.CountryCode, "CA");
                cmpMap.SetData(eCMP.BusinessName, fields[0]);
                cmpMap.SetData(eCMP.AddressLineOne, fields[1]);
                cmpMap.SetData(eCMP.AddressLineTwo, fields[2]);
                cmpMap.SetData(eCMP.City, fields[3]);
                cmpMap.SetData(eCMP.Province, fields[4]);
                cmpMap.SetData(eCMP.PostalCode, fields[5]);
                cmpMap.SetData(eCMP.Telephone, fields[6]);
                cmpMap.SetData(eCMP.Fax, fields[7]);
                cmpMap.SetData(eCMP.CRA13DigitPayrollNumber, CompanyID);
                cmpMap.SetData(eCMP.NoOfEmployees, numberOfEmployees.ToString());
                cmpMap.SetData(eCMP.Email, fields[8]);
            }

            return cmpMap;
        }
        #endregion

        #region Assemblers

        /// <summary>
        /// Gives the 15 codes consecutive numbers in list order, starting from the given number.
        /// For example, a start of 100 maps AB to 100 and ZZ to 114. Add throws if a code is
        /// already present, and the caller's starting value is not changed because it is passed by
        /// value.
        /// </summary>
        private void PopulatePimIdsDictionary(Dictionary<string, Int32> PimIds, Int32 startingPimIdNumber)
        {
            List<string> canadaStates = new List<string>() { "AB", "BC", "MB", "NB", "NL", "NS", "NT", "NU", "ON", "PE", "QC", "SK", "YT", "US", "ZZ" };


            foreach (string state in canadaStates)
            {
                PimIds.Add(state, startingPimIdNumber);
                startingPimIdNumber++;
            }
        }
        #endregion

        #region Utility Methods

        private PayCalc FindCalcByRecordNumber(int recordNumber)
        {
            // Returns the first calc with that record number, or the type's default when none
            // matches.
            return PayrollCalcs.Find(calc => calc.RecNum == recordNumber);
        }

        private List<PayCalc> GetCalcsByTaxType(int taxType)
        {
            // Returns an empty list when no calc has that tax type.
            return PayrollCalcs.FindAll(calc => calc.TaxType == taxType);
        }

        #endregion

        #region ACA Records

        /// <summary>
        /// Builds one entry per acaemp row for the reporting year, so rows for the same employee,
        /// such as different calendar months, become separate entries.
        /// </summary>
        private List<ACAEmployeeInfo> GetACAEmployeeInfo()
        {
            List<ACAEmployeeInfo> results = new List<ACAEmployeeInfo>();

            string fieldList = "recnum,calmnt,wrksts,offcvg,safhrb,shrprm";

            string selectStmt = "Select " + fieldList + " From acaemp Where calyer = " + this._reportingYear;
            string[] queryResults = new string[7];
            Int32[] queryCount = new Int32[2];
            string[] queryStr = new string[2];
            int resFlg = 0;
            int LastQry = 0;
            Int32 TranStatus = CBFunctions.Dbs_Opn_Qry(0, _dataPath, selectStmt, queryResults, ref fieldList, ref LastQry, ref queryCount, ref queryStr, ref resFlg);
            while (TranStatus != 0)
            {
                ACAEmployeeInfo ACAEmployeeRecordInfo = new ACAEmployeeInfo();
                ACAEmployeeRecordInfo.EmployeeNumber = MBString.Str_Num_Val(queryResults[1]);
                ACAEmployeeRecordInfo.CalendarMonth = (Int32)MBString.Str_Num_Val(queryResults[2]);
                ACAEmployeeRecordInfo.WorkStatusIndex = (Int32)MBString.Str_Num_Val(queryResults[3]);
                ACAEmployeeRecordInfo.OfferOfCoverageIndex = (Int32)MBString.Str_Num_Val(queryResults[4]);
                ACAEmployeeRecordInfo.SafeHarborCodeIndex = (Int32)MBString.Str_Num_Val(queryResults[5]);
                ACAEmployeeRecordInfo.ShareOfPremium = MBString.Str_Num_Val(queryResults[6]);

                results.Add(ACAEmployeeRecordInfo);

                TranStatus = CBFunctions.Dbs_Nxt_Qry(0, queryResults, fieldList, LastQry, queryCount, queryStr);
            }


            TranStatus = CBFunctions.Dbs_Cls_Qry(ref LastQry, queryStr);

            return results;
        }

        /// <summary>
        /// Reads every acaind row for the reporting year, with 17 fields read from index 1 onward.
        /// A monthly coverage flag is true only when its stored value is exactly 1.
        /// </summary>
        private List<ACACoveredIndividual> GetACACoveredIndividuals()
        {
            List<ACACoveredIndividual> results = new List<ACACoveredIndividual>();

            string[] queryResults = new string[18];

            string fieldList = "recnum,indnme,relatn,socsec,dtbrth,cvgjan,cvgfeb,cvgmar,cvgapr,cvgmay,cvgjun,cvgjul,cvgaug,cvgsep,cvgoct,cvgnov,cvgdec";

            string selectStmt = "Select " + fieldList + " from acaind where calyer = " + _reportingYear;

            Int32[] queryCount = new Int32[2];
            string[] queryStr = new string[2];
            int resFlg = 0;
            int LastQry = 0;
            Int32 TranStatus = CBFunctions.Dbs_Opn_Qry(0, _dataPath, selectStmt, queryResults, ref fieldList, ref LastQry, ref queryCount, ref queryStr, ref resFlg);
            while (TranStatus != 0)
            {
                ACACoveredIndividual individual = new ACACoveredIndividual();
                individual.RecordId = MBString.Str_Num_Val(queryResults[1]);
                individual.IndividualName = queryResults[2];
                individual.RelationIndex = (Int32)MBString.Str_Num_Val(queryResults[3]);
                individual.SSN = queryResults[4];
                individual.DOB = queryResults[5];
                individual.CoveredJanuary = MBString.Str_Num_Val(queryResults[6]) == 1.0m;
                individual.CoveredFebruary = MBString.Str_Num_Val(queryResults[7]) == 1.0m;
                individual.CoveredMarch = MBString.Str_Num_Val(queryResults[8]) == 1.0m;
                individual.CoveredApril = MBString.Str_Num_Val(queryResults[9]) == 1.0m;
                individual.CoveredMay = MBString.Str_Num_Val(queryResults[10]) == 1.0m;
                individual.CoveredJune = MBString.Str_Num_Val(queryResults[11]) == 1.0m;
                individual.CoveredJuly = MBString.Str_Num_Val(queryResults[12]) == 1.0m;
                individual.CoveredAugust = MBString.Str_Num_Val(queryResults[13]) == 1.0m;
                individual.CoveredSeptember = MBString.Str_Num_Val(queryResults[14]) == 1.0m;
                individual.CoveredOctober = MBString.Str_Num_Val(queryResults[15]) == 1.0m;
                individual.CoveredNovember = MBString.Str_Num_Val(queryResults[16]) == 1.0m;
                individual.CoveredDecember = MBString.Str_Num_Val(queryResults[17]) == 1.0m;

                results.Add(individual);

                TranStatus = CBFunctions.Dbs_Nxt_Qry(0, queryResults, fieldList, LastQry, queryCount, queryStr);
            }


            TranStatus = CBFunctions.Dbs_Cls_Qry(ref LastQry, queryStr);

            return results;
        }

        /// <summary>
        /// Maps offer indexes 1 to 11 to codes "1A" through "1K". An index of 0 becomes "1H" only
        /// when ACA info exists, and then offerIndex is also set to 8 so the caller sees the same
        /// index as an explicit 8. An index of 0 without ACA info, or any unlisted index, returns
        /// an empty string and leaves offerIndex unchanged.
        /// </summary>
        string GetOfferOfCoverageCode(ref Int32 offerIndex, bool noACAInfo)
        {
            string offerOfCoverage = string.Empty;

            switch (offerIndex)
            {
                case 0://employee did not set code
                    if (!noACAInfo)
                    {
                        //employee isn't found in the list, but ACA is being calculated
                        offerOfCoverage = "1H";
                        offerIndex = 8;
                    }
                    break;
                case 1:
                    offerOfCoverage = "1A";
                    break;
                case 2:
                    offerOfCoverage = "1B";
                    break;
                case 3:
                    offerOfCoverage = "1C";
                    break;
                case 4:
                    offerOfCoverage = "1D";
                    break;
                case 5:
                    offerOfCoverage = "1E";
                    break;
                case 6:
                    offerOfCoverage = "1F";
                    break;
                case 7:
                    offerOfCoverage = "1G";
                    break;
                case 8:
                    offerOfCoverage = "1H";
                    break;
                case 9:
                    offerOfCoverage = "1I";
                    break;
                case 10:
                    offerOfCoverage = "1J";
                    break;
                case 11:
                    offerOfCoverage = "1K";
                    break;
            }
            return offerOfCoverage;
        }
        #endregion
    }
}
