/*
 * Reads every payroll calculation record from the payded table in record-number order and turns
 * each one that is a numbered tax item or is in use into a PayCalc. Each calc is mapped to a
 * Bratalin tax type through lookups in a temporary copy of the pimcde table, with separate US and
 * Canada rules, and W-2 runs can divert some calcs to a skipped log instead of PayrollCalcs. Every
 * kept or skipped calc still feeds the per-tax add, deduct and excluded-earnings lists that
 * GetPayrollCalcs resets on each call. The wage maximum helpers read PayrollCalcs afterward, so
 * GetPayrollCalcs must run first. The employee and payroll record helpers query payrec for the
 * reporting period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        #region Private Methods
      
        /// <summary>
        /// Extract Payroll Calculations from payroll data, build W-2/941 Pay Calculation Lists, and refactor some data.
        /// </summary>
        private void GetPayrollCalcs()
        {
            // Every list is rebuilt from scratch here, so calling this again discards the results
            // of an earlier run instead of appending duplicates.
            PayrollCalcs = new List<PayCalc>();

            // Each tax has a matching pair of lists: Adds holds record numbers of additions
            // subject to that tax, and Deducts holds record numbers of deductions that are not
            // subject to it.
            AddsForSocialWage = new List<int>();
            DeductsForSocialWage = new List<int>();

            AddsForMedicareWage = new List<int>();
            DeductsForMedicareWage = new List<int>();

            AddsForFederalWage = new List<int>();
            DeductsForFederalWage = new List<int>();

            AddsForFutaWage = new List<int>();
            DeductsForFutaWage = new List<int>();

            AddsForStateWage = new List<int>();
            DeductsForStateWage = new List<int>();

            AddsForSuiWage = new List<int>();
            DeductsForSuiWage = new List<int>();

            AddsForSdiWage = new List<int>();
            DeductsForSdiWage = new List<int>();

            AddsForLocalWage = new List<int>();
            DeductsForLocalWage = new List<int>();

            AddsForCanadaCPPWage = new List<int>();
            DeductsForCanadaCPPWage = new List<int>();

            AddsForCanadaEIWage = new List<int>();
            DeductsForCanadaEIWage = new List<int>();

            AddsForCanadaFederalWage = new List<int>();
            DeductsForCanadaFederalWage = new List<int>();

            AddsForCanadaQPPWage = new List<int>();
            DeductsForCanadaQPPWage = new List<int>();

            AddsForCanadaPPIPWage = new List<int>();
            DeductsForCanadaPPIPWage = new List<int>();

            // AllAdds and AllDeducts receive a record number once, however many per-tax lists it
            // joined, so each is a distinct set of calcs that touched at least one tax.
            AllAdds = new List<int>();
            AllDeducts = new List<int>();
            AddsExcludedFromEarnings = new List<int>();

            // Copy pimcde.dbf to the Temp folder
            UACManager.CopyFoxProTableToTempLocation(PathHelper.ProgramsFolder, "pimcde");

            // Skipped payroll calcs log
            string skippedLog = Path.Combine(PathHelper.CommonApplicationDataFolder, "SkippedPayrollCalcsForW2s.log");
            // The false argument truncates any log from a previous run, so the file only ever
            // lists the calcs skipped by this call.
            StreamWriter sw = new StreamWriter(skippedLog, false);
            // The outer try makes sure the temporary pimcde copy is removed and the log is closed
            // even if a lookup or the box 12 check throws.
            try
            {

            // Check if skip configs exist
            bool checkForSkipped = File.Exists(@Path.Combine(PathHelper.CommonApplicationDataFolder, "SkipPayrollCalcsInAUF.config"));
            // The two config files turn on different skip rule sets further down, and either one
            // alone is enough to write the log header.
            bool checkForSkipped2 = File.Exists(@Path.Combine(PathHelper.CommonApplicationDataFolder, "SkipPayrollCalcsForW2s.config"));

            if (IsFormW2)
            {
                // The header is written only when a skip rule set could apply; otherwise the log
                // is created empty.
                if (checkForSkipped || checkForSkipped2)
                {
                    sw.WriteLine("CALC#" + "\t" + "DESCRIPTION" + "\t\t\t" + "TAX TYPE" + "\t" + "CALC TYPE");
                    sw.WriteLine("-----" + "\t" + "-----------" + "\t\t\t" + "--------" + "\t" + "---------");
                }
            }

            int result = 0;
            int fldCount = 0;
            int impliedDec = 0;

            string usedPayrollCalcs = string.Empty;

            string qryString = string.Empty;

            qryString = "Select * From PayDed Order By payded.recnum";
            // The array is sized one past the field count because the reads below index fields
            // from 1; fldArray[1] is the record number.
            int fldTotal = CBFunctions.Dbs_Fld_Cnt(_dataPath, "payded");                //Count of Items Return From Query
            string[] fldArray = new string[fldTotal + 1];                               //Array To Hold Query Results
            int[] fldLen = new int[4];
            string[] fldType = new string[4];
            // A nonzero result means a row was loaded into fldArray; the loop below runs until the
            // next-row call returns 0, so an empty table yields no calcs.
            result = CBFunctions.Dbs_Opn_Qry(0, _dataPath, qryString, fldArray, ref usedPayrollCalcs, ref impliedDec, ref fldLen, ref fldType, ref fldCount);
            // The inner try ensures the payded query is closed before the outer finally closes
            // pimcde and the log.
            try
            {

            // One PayCalc instance is reused for every row, so every field must be assigned or
            // reset on each pass.
            PayCalc payrollCalc = new PayCalc();

            while (result != 0)
            {
                // Numeric fields come back as text and go through Str_Num_Val, then get cast to
                // int; flags are read as 0 or nonzero and become false or true through
                // Convert.ToBoolean.
                int recnum = (int)MBString.Str_Num_Val(fldArray[1]); 
                int taxType = (int)MBString.Str_Num_Val(fldArray[13]);

                // If this is a company deduct or earnings adjustment, then the tax type will be 0, so check if payroll calc is used.
                if ((taxType >= 1 && taxType <= 6) || DataFunctions.IsPayrollCalcUsed(_dataPath, recnum)) {

                    // These three are reset because they are set only on some branches below, and
                    // otherwise a value from the previous row would carry into this one.
                    payrollCalc.WageMax = 0;
                    payrollCalc.IsBratalinLocalItem = false;
                    payrollCalc.BratalinAccountNumber = 0;

                    payrollCalc.RecNum = recnum;
                    payrollCalc.CalcName = fldArray[2];
                    payrollCalc.CalcRate = MBString.Str_Num_Val(fldArray[3]);
                    payrollCalc.TaxType = taxType;
                    payrollCalc.CalcType = (int)MBString.Str_Num_Val(fldArray[14]);
                    payrollCalc.TaxState = fldArray[11];
                    payrollCalc.TaxLocality = (int)MBString.Str_Num_Val(fldArray[12]);
                    payrollCalc.SubjectToSocial = Convert.ToBoolean((int)MBString.Str_Num_Val(fldArray[20]));
                    payrollCalc.SubjectToMedicare = Convert.ToBoolean((int)MBString.Str_Num_Val(fldArray[21]));
                    payrollCalc.SubjectToFedTax = Convert.ToBoolean((int)MBString.Str_Num_Val(fldArray[22]));
                    payrollCalc.SubjectToFuta = Convert.ToBoolean((int)MBString.Str_Num_Val(fldArray[23]));
                    payrollCalc.SubjectToStateTax = Convert.ToBoolean((int)MBString.Str_Num_Val(fldArray[24]));
                    payrollCalc.SubjectToSui = Convert.ToBoolean((int)MBString.Str_Num_Val(fldArray[25]));
                    payrollCalc.SubjectToSdi = Convert.ToBoolean((int)MBString.Str_Num_Val(fldArray[26]));
                    payrollCalc.SubjectToLocalTax = Convert.ToBoolean((int)MBString.Str_Num_Val(fldArray[29]));
                    payrollCalc.W2Box = (int)MBString.Str_Num_Val(fldArray[37]);
                    payrollCalc.W2BoxCode = fldArray[38];
                    payrollCalc.T4Box = (int)MBString.Str_Num_Val(fldArray[39]);
                    payrollCalc.ExcludeFromT4 = Convert.ToBoolean((int)MBString.Str_Num_Val(fldArray[40]));
                    payrollCalc.QuebecShareType = (int)MBString.Str_Num_Val(fldArray[41]);
                    payrollCalc.BratalinTaxType = (int)MBString.Str_Num_Val(fldArray[42]);

                    // Calculate WageMax
                    decimal wageType = MBString.Str_Num_Val(fldArray[17]);
                    // Wage type 8 stores a cap on the calculated amount rather than on wages, so
                    // the wage cap is backed out by dividing by the rate. For example, rate 5 and
                    // limit 500 give 500 / 0.05 = 10000.00.
                    decimal calcRate;
                    decimal wageMax;
                    if (wageType == 8)
                    {
                        calcRate = MBString.Str_Num_Val(fldArray[3]) / 100;
                        wageMax = MBString.Str_Num_Val(fldArray[4]);
                        // If either the rate or the limit is zero, WageMax stays at the 0 set
                        // above, which the maximum helpers treat as unlimited.
                        if (calcRate > 0 && wageMax > 0)
                        {
                            payrollCalc.WageMax = MBNumber.Rnd_Num(wageMax / calcRate, 2);
                        }
                    }
                    else
                    {
                        payrollCalc.WageMax = MBString.Str_Num_Val(fldArray[4]);
                    }

                    // A nonzero BratalinTaxType read from the record is kept as is; only the local
                    // tax state and flag are filled in for it.
                    if (payrollCalc.BratalinTaxType > 0)
                    {
                        // The payroll calc is NOT a standard taxing item.
                        if (ReportingCountry == Country.US)
                        {
                            // For a type 13 calc, the state comes from the inctax field of the
                            // loctax row whose recnum equals TaxLocality.
                            if (payrollCalc.TaxType == 13)
                            {
                                // Get Tax State from local taxes 
                                payrollCalc.TaxState = CBFunctions.Dbs_Get_Fld(_dataPath, "loctax", "inctax", payrollCalc.TaxLocality.ToString(), "recnum");
                            }

                            if (payrollCalc.TaxType == 13)
                            {
                                payrollCalc.IsBratalinLocalItem = true;
                            }
                        }
                    }
                    else
                    {
                        // This is a standard tax item, therefore, we need to use the standard Bratalin tax type mappings. 

                        if (ReportingCountry == Country.US)
                        {
                            // The state lookup runs only for a two-character state code; any other
                            // length leaves BratalinTaxType at 0 unless a W-2 box rule below sets
                            // it.
                            if (payrollCalc.TaxState.Length == 2)
                            {
                                string whereClause = string.Empty;
                                switch(payrollCalc.TaxType)
                                {
                                    case 7: // SIT
                                    case 8: // LIT
                                    case 9: // SUI
                                        // The quoted state is followed by one space, so the match
                                        // is against the state code plus a trailing space. The
                                        // same pattern appears in the other pimcde where clauses.
                                        whereClause = "Where taxste = '" + payrollCalc.TaxState + " ' and taxtyp = " + payrollCalc.TaxType.ToString();
                                        break;
                                    case 10: // SDI
                                        // For SDI, the payer column decides the match. A calc type
                                        // other than 1 or 3 leaves whereClause empty, so no lookup
                                        // is made.
                                        if (payrollCalc.CalcType == 1) // employee
                                        {
                                            whereClause = "Where taxste = '" + payrollCalc.TaxState + " ' and taxtyp = 10 and sdipyr = 'Employee '";
                                        }
                                        else if (payrollCalc.CalcType == 3) // Company
                                        {
                                            whereClause = "Where taxste = '" + payrollCalc.TaxState + " ' and taxtyp = 10 and sdipyr = 'Company '";
                                        }
                                        break;
                                }

                                if (whereClause.Length > 0)
                                {
                                    // GetBratalinTaxType returns 0 when pimcde has no matching
                                    // row, which leaves the calc without a mapping.
                                    payrollCalc.BratalinTaxType = GetBratalinTaxType(whereClause);
                                }
                            }

                            // The W-2 box rules run after the state mapping, so a box 12 or box 14
                            // entry replaces whatever tax type the state lookup produced.
                            if (IsFormW2)
                            {
                                // Check for W-2 box 12 entries
                                if (payrollCalc.W2Box == 12)
                                {
                                    // The box code is upper-cased before the lookup, so lowercase
                                    // codes entered on the record still match.
                                    string whereClause = "Where w2_box = 12 and w2code = '" + payrollCalc.W2BoxCode.ToUpper() + " '";
                                    payrollCalc.BratalinTaxType = GetBratalinTaxType(whereClause);
                                    if (payrollCalc.BratalinTaxType > 0)
                                    {
                                        payrollCalc.TaxState = "FE"; // For W-2s we use FE for Federal for Bratalin_The only exception is SIT
                                    }
                                    else
                                    {
                                        // Throwing here stops the whole build. The finally blocks
                                        // still close the query, remove the temporary pimcde copy
                                        // and close the log.
                                        throw new InvalidW2Box12CodeException("Unable to continue: Invalid entry on payroll calculation record " + payrollCalc.RecNum.ToString() + " for W-2 box 12 code. Please open menu 5-3-1 Payroll Calculations, recall record " + payrollCalc.RecNum.ToString() + " and either enter a valid code for W-2 box 12, or remove the W-2 Box and W-2 Code information.");
                                    }
                                }

                                // W-2 box 14 check
                                if(payrollCalc.W2Box == 14)
                                {
                                    payrollCalc.BratalinTaxType = 3401; // CA SUI/SDI/ETT Contribution
                                    payrollCalc.TaxState = "FE"; // For W-2s we use FE for Federal for Bratalin_The only exception is SIT
                                }
                            }

                            // Local Taxes must have taxstate set to the state it is associated with.
                            if (payrollCalc.TaxType == 13)
                            {
                                // This runs last for local taxes, so the locality mapping
                                // overrides any tax type set by the state or W-2 box rules above.
                                SetPayrollCalcPropertiesForLocalTaxes(ref payrollCalc);
                            }
                        }
                        else if (ReportingCountry == Country.Canada)
                        {
                            // Canada uses a fixed mapping from the source tax type. Any other type
                            // falls to the default branch, where it is looked up by T4 box, and
                            // stays 0 if T4Box is 0 or no row matches.
                            switch (payrollCalc.TaxType)
                            {
                                case 1:
                                    payrollCalc.BratalinTaxType = 4012;
                                    break;
                                case 2:
                                    payrollCalc.BratalinTaxType = 4014;
                                    break;
                                case 3:
                                    payrollCalc.BratalinTaxType = 4057;
                                    break;
                                case 4:
                                    payrollCalc.BratalinTaxType = 4056;
                                    break;
                                case 8:
                                    payrollCalc.BratalinTaxType = 4013;
                                    break;
                                case 12: 
                                    payrollCalc.BratalinTaxType = 4020;
                                    break;
                                case 17: 
                                    payrollCalc.BratalinTaxType = 4018;
                                    break;
                                case 18: 
                                    payrollCalc.BratalinTaxType = 4017;
                                    break;
                                case 19: 
                                    payrollCalc.BratalinTaxType = 4015;
                                    break;
                                default:
                                    if (payrollCalc.T4Box > 0)
                                    {
                                        string whereClause = string.Empty;
                                        whereClause = "Where contry = 'CA ' and t4_box = " + payrollCalc.T4Box.ToString();
                                        payrollCalc.BratalinTaxType = GetBratalinTaxType(whereClause);
                                    }
                                    break;
                            }

                            // 4015 can come from tax type 19, while 4019 can only come from the T4
                            // box lookup. Either way the account number is read from the payuni
                            // row named by field 18.
                            if(payrollCalc.BratalinTaxType == 4015 || payrollCalc.BratalinTaxType == 4019)
                            {
                                // There is a Retirement Plan payment, so get the Account Number from Payroll Unions.
                                int payUnion = (int)MBString.Str_Num_Val(fldArray[18]);
                                // A missing or zero union number leaves BratalinAccountNumber at
                                // the 0 set at the top of the loop.
                                if (payUnion > 0)
                                {
                                    payrollCalc.BratalinAccountNumber = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(_dataPath, "payuni", "rppact", payUnion.ToString(), "recnum"));
                                }
                            }
                        }                       
                    }

                    // Save info to skipped payroll calcs log
                    bool skippedPayrollCalc = false;

                    // The first skip rule set applies only to W-2 runs with
                    // SkipPayrollCalcsInAUF.config present, and it ignores the W-2 box except in
                    // the pay-union case.
                    if (IsFormW2) {
                        if (checkForSkipped) {
                            if (payrollCalc.TaxType == 9) // SUI
                            {
                                skippedPayrollCalc = true;
                            } 
                            else if (payrollCalc.TaxType == 11) // Earned Income Credit
                            {
                                skippedPayrollCalc = true;
                            } 
                            else if (payrollCalc.TaxType == 0 && fldArray[18].Length > 0 && payrollCalc.W2Box == 0) // Has a Pay Union but no W-2 Box assigned and not a tax item
                            {
                                if (payrollCalc.CalcType == 3)
                                {
                                    skippedPayrollCalc = true;
                                } 
                                else if (payrollCalc.CalcType == 1 && payrollCalc.SubjectToSocial && payrollCalc.SubjectToMedicare && payrollCalc.SubjectToFedTax && payrollCalc.SubjectToFuta && payrollCalc.SubjectToStateTax && payrollCalc.SubjectToSui && payrollCalc.SubjectToSdi && payrollCalc.SubjectToLocalTax)
                                {
                                    skippedPayrollCalc = true;
                                    // Weeding out the Pay Union pensions here so they are not in the list
                                }
                            }
                        }                         
                    }
                    // The second rule set applies only to calcs with no W-2 box, so any calc that
                    // has a box is always kept by this set.
                    if (IsFormW2) {
                        if (checkForSkipped2 && payrollCalc.W2Box == 0) {
                            if (payrollCalc.TaxType == 9 || payrollCalc.TaxType == 12 || payrollCalc.TaxType == 14) // SUI or SDI or ETT
                            {
                                skippedPayrollCalc = true;
                            } 
                            else if (payrollCalc.TaxType == 11 && payrollCalc.CalcType == 3) // Earned Income Credit
                            {
                                skippedPayrollCalc = true;
                            }
                            else if(payrollCalc.TaxType == 10 && payrollCalc.CalcType == 3) // Employer SDI
                            {
                                skippedPayrollCalc = true;
                            }
                            else if (payrollCalc.TaxType == 0)
                            {
                                // A company deduct with a non-tax type is skipped only when it is
                                // subject to none of the eight taxes. If even one flag is set, it
                                // stays in PayrollCalcs.
                                if(payrollCalc.CalcType == 3) // Company Deduct
                                {   
                                    if (!payrollCalc.SubjectToSocial && !payrollCalc.SubjectToMedicare && !payrollCalc.SubjectToFedTax 
                                        && !payrollCalc.SubjectToFuta && !payrollCalc.SubjectToStateTax && !payrollCalc.SubjectToSui 
                                        && !payrollCalc.SubjectToSdi && !payrollCalc.SubjectToLocalTax)
                                    {
                                        skippedPayrollCalc = true;
                                    }
                                }
                                else if (payrollCalc.CalcType == 1 && payrollCalc.SubjectToSocial && payrollCalc.SubjectToMedicare && payrollCalc.SubjectToFedTax && payrollCalc.SubjectToFuta && payrollCalc.SubjectToStateTax && payrollCalc.SubjectToSui && payrollCalc.SubjectToSdi && payrollCalc.SubjectToLocalTax)
                                {
                                    skippedPayrollCalc = true;
                                }
                            }
                        }
                    }

                    // We do this check so that if any additional skipped payroll calc criteria are added, then 
                    // the log will be saved without adjusting this if statement.
                    if (!skippedPayrollCalc) {
                        PayrollCalcs.Add(payrollCalc);
                    } else {
                        // The calc name is passed through Str_Pad_Wrd with width 25 before the
                        // tab-separated columns, matching the header written earlier.
                        sw.WriteLine(payrollCalc.RecNum.ToString() + "\t" + MBString.Str_Pad_Wrd(payrollCalc.CalcName, 25) + "\t" + payrollCalc.TaxType.ToString() + "\t\t" + payrollCalc.CalcType.ToString());
                    }

                    // Build the various taxable wage lists and balance to track totals by state, locality, tax etc.
                    BuildTaxableAddsLists(payrollCalc);
                    BuildNonTaxDeductsLists(payrollCalc);
                    BuildNonReportableAdds(payrollCalc);
                }

                // This moves to the next row and refills fldArray; it returns 0 when the rows run
                // out, which ends the loop.
                result = CBFunctions.Dbs_Nxt_Qry(0, fldArray, usedPayrollCalcs, impliedDec, fldLen, fldType);
            }
            }
            finally
            {
                // Closing in finally releases the payded query whether the loop ended normally or
                // threw.
                result = CBFunctions.Dbs_Cls_Qry(ref impliedDec, fldType);
            }
            }
            finally
            {
                // Close pimcde cursor and delete from Temp Location
                CBFunctions.Dbs_CloseTableByName(PathHelper.TempFileFolder + "pimcde");
                // The table is closed by name before deletion, so the copy made at the start is no
                // longer held open when it is removed.
                UACManager.DeleteFoxProTableFromTempLocation("pimcde");

                // Close log file
                sw.Close();
                sw.Dispose();
            }
        }
    
        /// <summary>
        /// Get BratalinTaxType From PimCde cursor.
        /// </summary>
        /// <param name="queryWhereClause"></param>
        /// <returns>Bratalin Tax Type If found; otherwise 0</returns>
        private int GetBratalinTaxType(string queryWhereClause)
        {
            // Runs a single-column query against the pimcde copy in the temp folder, so it only
            // works while GetPayrollCalcs has that copy in place.
            int taxType = 0;
            int result = 0;
            int fldCount = 0;
            int impliedDec = 0;
            string usedItem = string.Empty;
            string[] fldArray = new string[2];
            int[] fldLen = new int[2];
            string[] fldType = new string[2];

            // The caller's where clause is appended as given, so it must start with "Where" and
            // carry its own quoting.
            string qryString = "Select cdenum From pimcde " + queryWhereClause;

            result = CBFunctions.Dbs_Opn_Qry(0, PathHelper.TempFileFolder, qryString, fldArray, ref usedItem, ref fldCount, ref fldLen, ref fldType, ref impliedDec);
            // Only the first matching row is read, so if several pimcde rows match, the first one
            // returned wins and the rest are ignored.
            if (result != 0) {
                taxType = (int)MBString.Str_Num_Val(fldArray[1]);
            }

            // The query is closed whether or not a row was found, and 0 is returned when nothing
            // matched.
            result = CBFunctions.Dbs_Cls_Qry(ref fldCount, fldType);
            return taxType;
        }
        
        /// <summary>
        /// Set Bratalin tax type, tax state and local item flag for a local tax payroll calc
        /// </summary>
        /// <param name="paycalc"></param>
        private void SetPayrollCalcPropertiesForLocalTaxes(ref PayCalc paycalc)
        {
            int taxType = 0;
            
            // Asking for two fields returns both in one string separated by a tab, which the next
            // two calls split apart.
            string localDescriptAndTaxState = CBFunctions.Dbs_Get_Fld(_dataPath, "loctax", "dscrpt,inctax", paycalc.TaxLocality.ToString(), "recnum");

            // Each Str_Nxt_Str call takes the next tab-separated piece off the string passed by
            // ref, so the first call yields the description and the second yields the state.
            string dscrpt = MBString.Str_Nxt_Str(1, ref localDescriptAndTaxState, "\t");
            string taxState = MBString.Str_Nxt_Str(1, ref localDescriptAndTaxState, "\t");

            // The locality type is chosen by a substring test on the description, and the NYC test
            // runs before YNK. For example, "NYC RESIDENT" gives 2022, and a description
            // containing neither gives 2000.
            if (dscrpt.Contains("NYC"))
            {
                taxType = 2022;
            } 
            else if (dscrpt.Contains("YNK"))
            {
                taxType = 2024;
            } 
            else
            {
                taxType = 2000;
            }

            // All three properties are overwritten on the caller's PayCalc through the ref
            // parameter.
            paycalc.BratalinTaxType = taxType;
            paycalc.TaxState = taxState;
            paycalc.IsBratalinLocalItem = true;
        }
    
        /// <summary>
        /// Build lists for each type of wage additions.
        /// </summary>
        /// <param name="paycalc"></param>
        private void BuildTaxableAddsLists(PayCalc paycalc)
        {
            // isValid records whether the calc joined at least one per-tax list, and only then is
            // it added to AllAdds.
            bool isValid = false;
            
            // Only calc types 2, 3 and 4 are treated as additions; every other type returns with
            // no lists touched.
            if(paycalc.CalcType != 2 && paycalc.CalcType != 3 && paycalc.CalcType != 4)
            {
                return;
            }
            
            if (paycalc.SubjectToSocial)
            {
                // Each US flag also feeds one Canada list: Social with CPP, Medicare with EI,
                // federal with Canada federal, SUI with QPP, and SDI with PPIP. For example,
                // record 12 subject to only social and federal tax lands in AddsForSocialWage,
                // AddsForCanadaCPPWage, AddsForFederalWage, AddsForCanadaFederalWage and AllAdds.
                AddsForSocialWage.Add(paycalc.RecNum);
                AddsForCanadaCPPWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (paycalc.SubjectToMedicare)
            {
                AddsForMedicareWage.Add(paycalc.RecNum);
                AddsForCanadaEIWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (paycalc.SubjectToFedTax)
            {
                AddsForFederalWage.Add(paycalc.RecNum);
                AddsForCanadaFederalWage.Add(paycalc.RecNum);
                isValid = true;
            }

            // FUTA, state and local have no Canada counterpart, so they fill only the US list.
            if (paycalc.SubjectToFuta)
            {
                AddsForFutaWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (paycalc.SubjectToStateTax)
            {
                AddsForStateWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (paycalc.SubjectToSui)
            {
                AddsForSuiWage.Add(paycalc.RecNum);
                AddsForCanadaQPPWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (paycalc.SubjectToSdi)
            {
                AddsForSdiWage.Add(paycalc.RecNum);
                AddsForCanadaPPIPWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (paycalc.SubjectToLocalTax)
            {
                AddsForLocalWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (isValid)
            {
                AllAdds.Add(paycalc.RecNum);
            }            
        }

        /// <summary>
        /// Build Lists for each type of Deductions
        /// </summary>
        /// <param name="paycalc"></param>
        private void BuildNonTaxDeductsLists(PayCalc paycalc)
        {
            // Mirrors BuildTaxableAddsLists with the flags inverted, and runs only for calc type
            // 1.
            bool isValid = false;

            if (paycalc.CalcType != 1)
            {
                return;
            }

            // A deduction lands in a tax's list when it is not subject to that tax. For example, a
            // deduction subject to everything except state tax goes into DeductsForStateWage and
            // AllDeducts only, while one subject to every tax joins no list and is left out of
            // AllDeducts.
            if (!paycalc.SubjectToSocial)
            {
                DeductsForSocialWage.Add(paycalc.RecNum);
                DeductsForCanadaCPPWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (!paycalc.SubjectToMedicare)
            {
                DeductsForMedicareWage.Add(paycalc.RecNum);
                DeductsForCanadaEIWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (!paycalc.SubjectToFedTax)
            {
                DeductsForFederalWage.Add(paycalc.RecNum);
                DeductsForCanadaFederalWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (!paycalc.SubjectToFuta)
            {
                DeductsForFutaWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (!paycalc.SubjectToStateTax)
            {
                DeductsForStateWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (!paycalc.SubjectToSui)
            {
                DeductsForSuiWage.Add(paycalc.RecNum);
                DeductsForCanadaQPPWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (!paycalc.SubjectToSdi)
            {
                DeductsForSdiWage.Add(paycalc.RecNum);
                DeductsForCanadaPPIPWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (!paycalc.SubjectToLocalTax)
            {
                DeductsForLocalWage.Add(paycalc.RecNum);
                isValid = true;
            }

            if (isValid)
            {
                AllDeducts.Add(paycalc.RecNum);
            }
        }
    
        /// <summary>
        /// Add Payroll Calc to AddsExcludedFromEarnings if not subject to any taxes and is country is Canada and CalcType is Addition. Allows us to add 
        /// the T4 Income box 14 subtotal if it does exist.
        /// </summary>
        private void BuildNonReportableAdds(PayCalc paycalc)
        {
            // Only Canada runs record anything here; for the US this method never changes
            // AddsExcludedFromEarnings.
            if (ReportingCountry == Country.Canada)
            {
                // Because && binds tighter than ||, tax type 15 qualifies on its own. Otherwise
                // the calc must be excluded from T4, have tax type 0, and be calc type 2 or 4.
                if ((paycalc.ExcludeFromT4 && paycalc.TaxType == 0) && (paycalc.CalcType == 2 || paycalc.CalcType == 4) || paycalc.TaxType == 15)
                {
                    AddsExcludedFromEarnings.Add(paycalc.RecNum);
                }
            }
        }
    
        /// <summary>
        /// Get Taxable Wage Max From a Specific Tax
        /// </summary>
        /// <param name="tax"></param>
        /// <returns></returns>
        private decimal GetFederalCalcMaximum(TaxType tax)
        {
            // Returns 0 when no kept calc has the requested tax type, or when the tax is not
            // Social, Medicare or FUTA; callers can't tell that apart from a zero cap.
            decimal wageMax = 0;

            switch(tax) 
            {
                case TaxType.Social: 
                    // Only the first calc with the matching tax type counts, and the break stops
                    // the search. Because PayrollCalcs excludes skipped calcs, this must run after
                    // GetPayrollCalcs.
                    foreach(PayCalc calc in PayrollCalcs)
                    {
                        if (calc.TaxType == 1) { 
                            // A stored WageMax of 0 means no cap and is reported as
                            // UNLIMITEDWAGEMAX, so callers never receive 0 for a tax that is
                            // present.
                            if (calc.WageMax == 0)
                            {
                                wageMax = UNLIMITEDWAGEMAX; 
                            } 
                            else 
                            {
                                wageMax = calc.WageMax;
                            }
                            
                            break;
                        }
                    }
                    break;
                case TaxType.Medicare:
                    foreach (PayCalc calc in PayrollCalcs)
                    {
                        if (calc.TaxType == 2)
                        {
                            if (calc.WageMax == 0)
                            {
                                wageMax = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                wageMax = calc.WageMax;
                            }
                            
                            break;
                        }
                    }
                    break;
                case TaxType.FUTA:
                    foreach (PayCalc calc in PayrollCalcs)
                    {
                        if (calc.TaxType == 6)
                        {
                            if (calc.WageMax == 0)
                            {
                                wageMax = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                wageMax = calc.WageMax;
                            }
                            
                            break;
                        }
                    }
                    break;
            }

            return wageMax;
        }
        
        /// <summary>
        /// Get Taxable Wage Max From a Specific Tax
        /// </summary>
        /// <param name="tax"></param>
        /// <returns></returns>
        private decimal GetCanadaCalcMaximum(TaxType tax)
        {
            // Uses the same first-match and zero-as-unlimited rules as GetFederalCalcMaximum. CPP
            // and EI reuse source tax types 1 and 2, and PPIP uses 12, in line with the Canada
            // mapping in GetPayrollCalcs.
            decimal wageMax = 0;

            switch (tax)
            {
                case TaxType.Canada_CPP:
                    foreach (PayCalc calc in PayrollCalcs)
                    {
                        if (calc.TaxType == 1)
                        {
                            if (calc.WageMax == 0)
                            {
                                wageMax = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                wageMax = calc.WageMax;
                            }

                            break;
                        }
                    }
                    break;
                case TaxType.Canada_EI:
                    foreach (PayCalc calc in PayrollCalcs)
                    {
                        if (calc.TaxType == 2)
                        {
                            if (calc.WageMax == 0)
                            {
                                wageMax = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                wageMax = calc.WageMax;
                            }

                            break;
                        }
                    }
                    break;
                case TaxType.Canada_PPIP:
                    foreach (PayCalc calc in PayrollCalcs)
                    {
                        if (calc.TaxType == 12)
                        {
                            if (calc.WageMax == 0)
                            {
                                wageMax = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                wageMax = calc.WageMax;
                            }

                            break;
                        }
                    }
                    break;
            }

            return wageMax;
        }
    
        /// <summary>
        /// Get Max wage For Each State Tax
        /// </summary>
        /// <param name="tax"></param>
        /// <returns></returns>
        private Dictionary<string, decimal> GetStateCalcMaximums(TaxType tax)
        {
            // Builds one maximum per state. Tax types other than SUI and SDI return an empty
            // dictionary.
            Dictionary<string, decimal> taxableMaximums = new Dictionary<string, decimal>();

            switch (tax)
            {
                case TaxType.SUI:
                    List<PayCalc> suiCalcs = GetCalcsByTaxType(9);
                    // A null list from GetCalcsByTaxType is treated the same as no calcs, giving
                    // an empty result.
                    if (suiCalcs != null) {
                        foreach (PayCalc calc in suiCalcs)
                        {
                            // The first calc seen for a state sets its entry, with 0 mapped to
                            // UNLIMITEDWAGEMAX.
                            if (!taxableMaximums.ContainsKey(calc.TaxState))
                            {
                                if (calc.WageMax == 0)
                                {
                                    taxableMaximums.Add(calc.TaxState, UNLIMITEDWAGEMAX);
                                }
                                else
                                {
                                    taxableMaximums.Add(calc.TaxState, calc.WageMax);
                                }
                            }
                            else
                            {
                                // A later calc for the same state replaces the entry only if its
                                // WageMax is larger. For example, CA calcs with 7000 then 9000
                                // give 9000, while a later 0 never replaces an existing value
                                // because 0 is not greater.
                                decimal max = 0;
                                taxableMaximums.TryGetValue(calc.TaxState, out max);
                                if (calc.WageMax > max)
                                {
                                    // The entry is removed and re-added rather than assigned
                                    // through the indexer; the resulting dictionary content is the
                                    // same.
                                    taxableMaximums.Remove(calc.TaxState);
                                    taxableMaximums.Add(calc.TaxState, calc.WageMax);
                                }
                            }
                        }
                    }
                    suiCalcs = null;
                    break;
                case TaxType.SDI:
                    List<PayCalc> sdiCalcs = GetCalcsByTaxType(10);
                    if (sdiCalcs != null) {
                        foreach (PayCalc calc in sdiCalcs)
                        {
                            if (!taxableMaximums.ContainsKey(calc.TaxState))
                            {
                                if (calc.WageMax == 0)
                                {
                                    taxableMaximums.Add(calc.TaxState, UNLIMITEDWAGEMAX);
                                }
                                else
                                {
                                    taxableMaximums.Add(calc.TaxState, calc.WageMax);
                                }
                            }
                            else
                            {
                                decimal max = 0;
                                taxableMaximums.TryGetValue(calc.TaxState, out max);
                                if (calc.WageMax > max)
                                {
                                    taxableMaximums.Remove(calc.TaxState);
                                    taxableMaximums.Add(calc.TaxState, calc.WageMax);
                                }
                            }
                        }
                    }
                    sdiCalcs = null;
                    break;
            }

            return taxableMaximums;
        }
    
        /// <summary>
        /// Get all employees with payroll activity
        /// </summary>
        /// <returns></returns>
        private List<decimal> GetEmployees()
        {
            // Returns each employee number once, taken from payrec rows with status 2 or 3 and a
            // check date in the report period.
            List<decimal> employees = new List<decimal>();

            string[] fldArray = new string[2];
            int impliedDecimal = 0;
            int[] fldLen = new int[2];
            string[] fldType = new string[2];

            string keyName = "empnum";

            int result = 0;
            // The period bounds are inserted into the query inside # delimiters as date literals,
            // so _startDate and _endDate must already be in a form the query engine accepts.
            string qryString = "Select " + keyName + " from payrec where (payrec.status = 2 or payrec.status = 3) And chkdte between #" + _startDate + "# and #" + _endDate + "#";

            result = CBFunctions.Dbs_Opn_Qry(0, _dataPath, qryString, fldArray, ref keyName, ref impliedDecimal, ref fldLen, ref fldType, ref result);

            while (result != 0)
            {
                decimal empnum = MBString.Str_Num_Val(fldArray[1]);
                // The Contains check drops repeat rows for the same employee, since one employee
                // usually has many payrec rows in the period.
                if (!employees.Contains(empnum))
                {
                    bool exclude = false;
                    // Only for AK reporting, an employee whose alkdom row has occnum 1210 is left
                    // out of the result.
                    if (_reportingState == "AK")
                    {
                        decimal occnum = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(_dataPath, "alkdom", "occnum", empnum.ToString(), "recnum"));
                        if (occnum == 1210)
                        {
                            exclude = true;
                        }
                    }

                    // An excluded employee is never added to the list, so the AK lookup runs again
                    // on each of that employee's later rows.
                    if (!exclude)
                    {
                        employees.Add(empnum);
                    }
                }

                result = CBFunctions.Dbs_Nxt_Qry(0, fldArray, keyName, impliedDecimal, fldLen, fldType);
            }

            // The query is closed after the loop; an empty period returns an empty list.
            result = CBFunctions.Dbs_Cls_Qry(ref impliedDecimal, fldType);
            return employees;
        }

        /// <summary>
        /// Get all payroll records for a given employee number and date range
        /// </summary>
        /// <param name="employee"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        private List<int> GetPayrollRecords(decimal employee, string startDate, string endDate)
        {
            // Returns record numbers in check-date order, so callers can walk an employee's
            // payroll in sequence.
            List<int> payrecs = new List<int>();

            int result = 0;
            int impliedDecimal = 0;
            string keyName = string.Empty;
            string qryString = string.Empty;
            string[] fldArray = new string[2];
            int[] fldLen = new int[2];
            string[] fldType = new string[2];

            // Beyond the status and date filters, rows with paytyp 5 are excluded, and the dates
            // are passed in as given by the caller rather than taken from _startDate and _endDate.
            qryString = "Select payrec.recnum From payrec Where payrec.empnum = " + employee.ToString() + " And (payrec.status = 2 or payrec.status = 3) And paytyp <> 5 And payrec.chkdte between #" + startDate + "# and #" + endDate + "# order by payrec.chkdte";

            result = CBFunctions.Dbs_Opn_Qry(0, _dataPath, qryString, fldArray, ref keyName, ref impliedDecimal, ref fldLen, ref fldType, ref result);
            while (result != 0)
            {
                // Each row contributes its recnum, and no duplicates are possible because recnum
                // identifies the row.
                payrecs.Add((int)MBString.Str_Num_Val(fldArray[1]));

                result = CBFunctions.Dbs_Nxt_Qry(0, fldArray, keyName, impliedDecimal, fldLen, fldType);
            }

            // The query is closed before returning; with no matching rows the list is empty.
            result = CBFunctions.Dbs_Cls_Qry(ref impliedDecimal, fldType);
            return payrecs;
        }

        #endregion
    }
}
