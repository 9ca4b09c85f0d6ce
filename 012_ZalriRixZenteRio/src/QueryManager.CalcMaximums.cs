/*
 * Classifies payroll calculation records and reads wage limits and payroll rows for reporting.
 * Deduction calcs are sorted by RecNum into shared lists of the wages they reduce, and Canadian
 * adds kept out of earnings go into a shared list as well. The federal, Canadian and state limit
 * methods scan the calcs for one tax type, turn a WageMax of 0 into UNLIMITEDWAGEMAX, and return 0
 * or an empty map when nothing matches. The two database methods query payrec for paid records in
 * a date range: first the distinct employees, then each employee's payroll record numbers.
 */
using System;
using System.Collections.Generic;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using NorveTor.SQL;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        /// <summary>
        /// Records which wages a deduction calc reduces. Each Subject flag that is false puts the
        /// calc's RecNum into the matching US list and, where paired, the Canadian list: social
        /// with CPP, Medicare with EI, federal with Canadian federal, SUI with QPP, and SDI with
        /// PPIP. FUTA, state and local have no Canadian partner. Example: a calc exempt only from
        /// Medicare lands in DeductsForMedicareWage, DeductsForCanadaEIWage and AllDeducts.
        /// </summary>
        private void BuildNonTaxDeductsLists(PayCalc paycalc)
        {
            // Set by any exempt flag below, so AllDeducts gets the calc once even when it is
            // exempt from several taxes.
            bool isDeduct = false;
            // Only CalcType 1 calcs are treated as deductions; any other type returns with every
            // list unchanged.
            if (paycalc.CalcType != 1)
            {
                return;
            }
            if (!paycalc.SubjectToSocial)
            {
                DeductsForSocialWage.Add(paycalc.RecNum);
                DeductsForCanadaCPPWage.Add(paycalc.RecNum);
                isDeduct = true;
            }
            if (!paycalc.SubjectToMedicare)
            {
                DeductsForMedicareWage.Add(paycalc.RecNum);
                DeductsForCanadaEIWage.Add(paycalc.RecNum);
                isDeduct = true;
            }
            if (!paycalc.SubjectToFedTax)
            {
                DeductsForFederalWage.Add(paycalc.RecNum);
                DeductsForCanadaFederalWage.Add(paycalc.RecNum);
                isDeduct = true;
            }
            if (!paycalc.SubjectToFuta)
            {
                DeductsForFutaWage.Add(paycalc.RecNum);
                isDeduct = true;
            }
            if (!paycalc.SubjectToStateTax)
            {
                DeductsForStateWage.Add(paycalc.RecNum);
                isDeduct = true;
            }
            if (!paycalc.SubjectToSui)
            {
                DeductsForSuiWage.Add(paycalc.RecNum);
                DeductsForCanadaQPPWage.Add(paycalc.RecNum);
                isDeduct = true;
            }
            if (!paycalc.SubjectToSdi)
            {
                DeductsForSdiWage.Add(paycalc.RecNum);
                DeductsForCanadaPPIPWage.Add(paycalc.RecNum);
                isDeduct = true;
            }
            if (!paycalc.SubjectToLocalTax)
            {
                DeductsForLocalWage.Add(paycalc.RecNum);
                isDeduct = true;
            }

            if (isDeduct)
            {
                AllDeducts.Add(paycalc.RecNum);
            }
        }

        /// <summary>
        /// Collects adds that are kept out of reported earnings, and only for Canadian reporting;
        /// for any other ReportingCountry nothing is added.
        /// </summary>
        private void BuildNonReportableAdds(PayCalc paycalc)
        {
            if (ReportingCountry == Country.Canada)
            {
                // Because && binds tighter than ||, the test reads as (ExcludeFromT4 and TaxType 0
                // and CalcType 2 or 4) or TaxType 15. A calc with TaxType 15 therefore qualifies
                // even when ExcludeFromT4 is false, while a flagged calc with CalcType 3 does not.
                if (paycalc.ExcludeFromT4 && paycalc.TaxType == 0
                    && (paycalc.CalcType == 2 || paycalc.CalcType == 4) || paycalc.TaxType == 15)
                {
                    AddsExcludedFromEarnings.Add(paycalc.RecNum);
                }
            }
        }

        /// <summary>
        /// Returns the wage limit of the first PayrollCalcs entry whose TaxType matches Social,
        /// Medicare or FUTA. A WageMax of 0 is read as no limit and becomes UNLIMITEDWAGEMAX. When
        /// no calc matches, or tax is any other type, the result stays 0. Example: Social calcs
        /// with WageMax 0 and then 160000 give UNLIMITEDWAGEMAX, because the loop stops at the
        /// first match.
        /// </summary>
        private decimal GetFederalCalcMaximum(TaxType tax)
        {
            decimal maximum = 0;

            switch (tax)
            {
                case TaxType.Social:
                    foreach (PayCalc paycalc in this.PayrollCalcs)
                    {
                        if (paycalc.TaxType == (int)TaxType.Social)
                        {
                            if (paycalc.WageMax == 0)
                            {
                                maximum = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                maximum = paycalc.WageMax;
                            }
                            // This break leaves the foreach loop; the break after the loop leaves
                            // the switch.
                            break;
                        }
                    }
                    break;
                case TaxType.Medicare:
                    foreach (PayCalc paycalc in this.PayrollCalcs)
                    {
                        if (paycalc.TaxType == (int)TaxType.Medicare)
                        {
                            if (paycalc.WageMax == 0)
                            {
                                maximum = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                maximum = paycalc.WageMax;
                            }
                            break;
                        }
                    }
                    break;
                case TaxType.FUTA:
                    foreach (PayCalc paycalc in this.PayrollCalcs)
                    {
                        if (paycalc.TaxType == (int)TaxType.FUTA)
                        {
                            if (paycalc.WageMax == 0)
                            {
                                maximum = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                maximum = paycalc.WageMax;
                            }
                            break;
                        }
                    }
                    break;
            }

            return maximum;
        }

        /// <summary>
        /// Returns the Canadian wage limit for CPP, EI or PPIP, using the same rule that 0 means
        /// unlimited. The result is 0 when nothing applies or tax is another type.
        /// </summary>
        private decimal GetCanadaCalcMaximum(TaxType tax)
        {
            decimal maximum = 0;

            switch (tax)
            {
                case TaxType.Canada_CPP:
                    foreach (PayCalc paycalc in this.PayrollCalcs)
                    {
                        // For CPP the candidates are tried in a fixed order:
                        // QueryReporting_CalcOnly, QPIPCalcOnly, Social, then CPP. The first one
                        // found with RecNum above 0 sets the maximum, and the break ends the loop.
                        // A candidate earlier in this order therefore wins over a later one even
                        // when both exist.
                        PayCalc calc = this.PayrollCalcs.Find(x => x.TaxType == (int)ZalriRix.BusinessObjects.TaxType.QueryReporting_CalcOnly);
                        if (calc.RecNum > 0)
                        {
                            if (calc.WageMax == 0)
                            {
                                maximum = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                maximum = calc.WageMax;
                            }
                            break;
                        }
                        calc = this.PayrollCalcs.Find(x => x.TaxType == (int)ZalriRix.BusinessObjects.TaxType.QPIPCalcOnly);
                        if (calc.RecNum > 0)
                        {
                            if (calc.WageMax == 0)
                            {
                                maximum = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                maximum = calc.WageMax;
                            }
                            break;
                        }
                        calc = this.PayrollCalcs.Find(x => x.TaxType == (int)TaxType.Social);
                        if (calc.RecNum > 0)
                        {
                            if (calc.WageMax == 0)
                            {
                                maximum = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                maximum = calc.WageMax;
                            }
                            break;
                        }
                        calc = this.PayrollCalcs.Find(x => x.TaxType == (int)ZalriRix.BusinessObjects.TaxType.CPP);
                        if (calc.RecNum > 0)
                        {
                            if (calc.WageMax == 0)
                            {
                                maximum = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                maximum = calc.WageMax;
                            }
                            break;
                        }
                    }
                    break;
                // EI reads its limit from the calc stored with the Medicare tax type, in line with
                // the Medicare/EI pairing in BuildNonTaxDeductsLists.
                case TaxType.Canada_EI:
                    foreach (PayCalc paycalc in this.PayrollCalcs)
                    {
                        if (paycalc.TaxType == (int)TaxType.Medicare)
                        {
                            if (paycalc.WageMax == 0)
                            {
                                maximum = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                maximum = paycalc.WageMax;
                            }
                            break;
                        }
                    }
                    break;
                case TaxType.Canada_PPIP:
                    foreach (PayCalc paycalc in this.PayrollCalcs)
                    {
                        if (paycalc.TaxType == (int)ZalriRix.BusinessObjects.TaxType.PPIP)
                        {
                            if (paycalc.WageMax == 0)
                            {
                                maximum = UNLIMITEDWAGEMAX;
                            }
                            else
                            {
                                maximum = paycalc.WageMax;
                            }
                            break;
                        }
                    }
                    break;
            }

            return maximum;
        }

        /// <summary>
        /// Builds a map from TaxState to wage limit for the SUI, SDI or PFML calcs returned by
        /// GetCalcsByTaxType. Other tax types, or a null list, give an empty map. The first calc
        /// for a state stores its limit, with 0 becoming UNLIMITEDWAGEMAX. Later calcs for that
        /// state replace it only with a larger WageMax. Example: SUI calcs for one state of 7000
        /// then 9000 leave 9000, and 9000 then 7000 also leave 9000.
        /// </summary>
        private Dictionary<string, decimal> GetStateCalcMaximums(TaxType tax)
        {
            Dictionary<string, decimal> maximums = new Dictionary<string, decimal>();

            switch (tax)
            {
                case TaxType.SUI:
                    List<PayCalc> suicalcs = GetCalcsByTaxType((int)TaxType.SUI);
                    if (suicalcs != null)
                    {
                        foreach (PayCalc paycalc in suicalcs)
                        {
                            if (!maximums.ContainsKey(paycalc.TaxState))
                            {
                                if (paycalc.WageMax == 0)
                                {
                                    maximums.Add(paycalc.TaxState, UNLIMITEDWAGEMAX);
                                }
                                else
                                {
                                    maximums.Add(paycalc.TaxState, paycalc.WageMax);
                                }
                            }
                            //there may be more then one sui/fui setup for the same state
                            else
                            {
                                decimal currentMaximum = 0;
                                // TryGetValue finds the key here because ContainsKey was true. The
                                // value is replaced by Remove and then Add because Add throws on
                                // an existing key.
                                maximums.TryGetValue(paycalc.TaxState, out currentMaximum);
                                if (paycalc.WageMax > currentMaximum)
                                {
                                    maximums.Remove(paycalc.TaxState);
                                    maximums.Add(paycalc.TaxState, paycalc.WageMax);
                                }
                            }
                        }
                        suicalcs = null;
                    }
                    break;
                // SDI follows the same per-state rule as SUI, using the SDI calcs.
                case TaxType.SDI:
                    List<PayCalc> sdicalcs = GetCalcsByTaxType((int)TaxType.SDI);
                    if (sdicalcs != null)
                    {
                        foreach (PayCalc paycalc in sdicalcs)
                        {
                            if (!maximums.ContainsKey(paycalc.TaxState))
                            {
                                if (paycalc.WageMax == 0)
                                {
                                    maximums.Add(paycalc.TaxState, UNLIMITEDWAGEMAX);
                                }
                                else
                                {
                                    maximums.Add(paycalc.TaxState, paycalc.WageMax);
                                }
                            }
                            //there may be more then one sui/fui setup for the same state
                            else
                            {
                                decimal currentMaximum = 0;
                                maximums.TryGetValue(paycalc.TaxState, out currentMaximum);
                                if (paycalc.WageMax > currentMaximum)
                                {
                                    maximums.Remove(paycalc.TaxState);
                                    maximums.Add(paycalc.TaxState, paycalc.WageMax);
                                }
                            }
                        }
                        sdicalcs = null;
                    }
                    break;
                // PFML uses the same per-state rule, apart from the skipped calcs below.
                case TaxType.PFML:
                    List<PayCalc> pfmlcalcs = GetCalcsByTaxType((int)TaxType.PFML);
                    if (pfmlcalcs != null)
                    {
                        foreach (PayCalc paycalc in pfmlcalcs)
                        {
                            // PFML calcs with BratalinTaxType 5880 are skipped entirely, so they add
                            // no state and never raise a state's limit.
                            if (paycalc.BratalinTaxType != 5880)
                            {
                                if (!maximums.ContainsKey(paycalc.TaxState))
                                {
                                    if (paycalc.WageMax == 0)
                                    {
                                        maximums.Add(paycalc.TaxState, UNLIMITEDWAGEMAX);
                                    }
                                    else
                                    {
                                        maximums.Add(paycalc.TaxState, paycalc.WageMax);
                                    }
                                }
                                //there may be more then one sui/fui setup for the same state
                                else
                                {
                                    decimal currentMaximum = 0;
                                    maximums.TryGetValue(paycalc.TaxState, out currentMaximum);
                                    if (paycalc.WageMax > currentMaximum)
                                    {
                                        maximums.Remove(paycalc.TaxState);
                                        maximums.Add(paycalc.TaxState, paycalc.WageMax);
                                    }
                                }
                            }
                        }
                        pfmlcalcs = null;
                    }
                    break;                
            }

            return maximums;
        }

        /// <summary>
        /// Lists each employee number that has a payrec in status 2 or 3 with a check date between
        /// _startDate and _endDate. The list keeps first-seen order and holds no duplicates.
        /// </summary>
        private List<decimal> GetEmployees(NorveTor.SQL.Connection connection)
        {
            List<decimal> employees = new List<decimal>();
            string[] sa = { "", "" };
            string sqlfield = "empnum";
            // The dates go inside # delimiters exactly as stored, so _startDate and _endDate must
            // already be in a form the database accepts as date literals.
            string sql = "Select " + sqlfield + " from payrec where (payrec.status = 2 or payrec.status = 3) And chkdte between #" + _startDate + "# and #" + _endDate + "#";

            RowData rdData = connection.ReadData(sql);
            List<string> rows = rdData.GetFieldData();

            foreach (string row in rows)
            {
                sa = row.ConvertToStringArray();
                // Index 1 of the converted row is parsed as the employee number.
                decimal emp = sa[1].Str_Num_Val();
                // payrec returns one row per payroll, so this check keeps one entry per employee
                // and skips later rows for an employee already listed.
                if (!employees.Contains(emp))
                {
                    bool tipEmp = false;
                    // Only when the reporting state is "AK" is each new employee's occnum read
                    // from alkdom by recnum. An occnum of 1210 keeps that employee out of the
                    // result.
                    if (_reportingState == "AK")
                    {
                        decimal occnum = MiddleMan.GetField(connection, "alkdom", "occnum", emp.ToString(), "recnum").Str_Num_Val();
                        if (occnum == 1210)
                        {
                            tipEmp = true;
                        }
                    }
                    //we don't want to return tipped employees here because we don't want them to be checked under lack of
                    //wages on the front end application.
                    if (tipEmp == false)
                    {
                        employees.Add(emp);
                    }
                }
            }
            return employees;
        }

        /// <summary>
        /// Returns the payrec record numbers for one employee in status 2 or 3 with check dates
        /// between startDate and endDate, leaving out paytyp 5. Rows are ordered by check date and
        /// then recnum, so the list runs in date order with ties broken by record number.
        /// </summary>
        private List<int> GetPayrollRecords(NorveTor.SQL.Connection connection, decimal employee, string startDate, string endDate)
        {
            List<int> payrolls = new List<int>();
            string[] sa = { "", "" };
            // The employee number and the given dates are placed directly in the SQL text. The
            // dates go between # delimiters, in the same form GetEmployees uses.
            string sql = "Select payrec.recnum From payrec Where payrec.empnum = " + employee.ToString() +
                " And (payrec.status = 2 or payrec.status = 3) And paytyp <> 5 And payrec.chkdte between #" +
                startDate + "# and #" + endDate + "# order by payrec.chkdte,payrec.recnum";

            RowData rdData = connection.ReadData(sql);
            List<string> rows = rdData.GetFieldData();

            foreach (string row in rows)
            {
                sa = row.ConvertToStringArray();
                // Each value is parsed as a decimal and cast to int, which drops any fraction.
                payrolls.Add((int)sa[1].Str_Num_Val());
            }

            return payrolls;
        }
    }
}
