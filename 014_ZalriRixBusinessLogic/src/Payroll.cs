using System;
using System.Collections.Generic;
using System.Linq;

using NorveTor.SQL;

using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// Payroll rules shared by computing, posting, auditing and reporting: the social insurance
    /// calculations (FICA and Medicare in the US; CPP, second CPP and EI in Canada), pay types,
    /// out-of-state withholding, state sick hours and payroll snapshots.
    /// Calculations are payded rows found by tax type; an employee's own rate and maximum for a
    /// calculation sit in the empqtd row keyed by employee (recnum) and calculation (clcnum).
    /// Every read can be made against the current books or against the snapshot of a payroll
    /// year ([dbo_SnapShot] tables, one copy per payrollyear).
    /// </summary>
    public static partial class Payroll
    {
        #region Tax types

        // payded.taxtyp values. The same numbers serve both editions: 1 and 2 are the employee
        // FICA/CPP and Medicare/EI calculations, 3 and 4 the employer ones; 20 and 21 are the
        // employee and employer second CPP in Canada.
        private const int EmployeeSocialInsurance = 1;
        private const int EmployeeMedicare = 2;
        private const int EmployerSocialInsurance = 3;
        private const int EmployerMedicare = 4;
        private const int EmployeeSecondCpp = 20;
        private const int EmployerSecondCpp = 21;

        #endregion

        #region Reading the current books or a snapshot

        /// <summary>
        /// One place to read from: an open connection or transaction, and a payroll year whose
        /// snapshot is read (0 reads the current books).
        /// </summary>
        private sealed class Source
        {
            private readonly Connection connection;
            private readonly Transaction transaction;
            private readonly int snapShotYear;

            public Source(Connection connection, int snapShotYear = 0)
            {
                this.connection = connection;
                this.snapShotYear = snapShotYear;
            }

            public Source(Transaction transaction, int snapShotYear = 0)
            {
                this.transaction = transaction;
                this.snapShotYear = snapShotYear;
            }

            /// <summary>
            /// Returns the fields of the first row that meets every criterion, tab-separated, or
            /// an empty string when no row does.
            /// </summary>
            public string GetField(string table, string fields, Dictionary<string, string> criteria)
            {
                if (snapShotYear > 0)
                {
                    return transaction != null
                        ? MiddleMan.GetField_FromSnapShot(transaction, table, fields, criteria, snapShotYear)
                        : MiddleMan.GetField_FromSnapShot(connection, table, fields, criteria, snapShotYear);
                }
                return transaction != null
                    ? MiddleMan.GetField(transaction, table, fields, criteria)
                    : MiddleMan.GetField(connection, table, fields, criteria);
            }

            /// <summary>
            /// Selects the fields of the table's rows that meet the condition (none when empty),
            /// in the given order, from the current books or the snapshot year. Each row comes back
            /// as a 1-based array of its fields.
            /// </summary>
            public List<string[]> Read(string table, string fields, string condition, string orderBy)
            {
                RowData rowData;
                if (snapShotYear > 0)
                {
                    string query = "Select " + fields + " From [dbo_SnapShot].[" + table + "] Where [payrollyear] = @payrollyear" +
                        (condition.Length > 0 ? " And " + condition : string.Empty) + " Order By " + orderBy;
                    if (transaction != null)
                    {
                        rowData = ReadSnapShot(transaction, query, fields);
                    }
                    else
                    {
                        using (Transaction readOnly = connection.BeginNoopTransaction(string.Empty, false))
                        {
                            rowData = ReadSnapShot(readOnly, query, fields);
                            readOnly.Commit();
                        }
                    }
                }
                else
                {
                    string query = "Select " + fields + " from " + table + (condition.Length > 0 ? " where " + condition : string.Empty) + " order by " + orderBy;
                    rowData = transaction != null
                        ? MiddleMan.ReadData(transaction, query)
                        : MiddleMan.ReadData(connection, query);
                }
                return rowData.GetFieldData().Select(MBString.ConvertToStringArray).ToList();
            }

            private RowData ReadSnapShot(Transaction readTransaction, string query, string fields)
            {
                using (Command command = readTransaction.CreateCommand())
                {
                    command.SetParameter("payrollyear", snapShotYear);
                    return Core.Read(command, query, fields);
                }
            }
        }

        private static Dictionary<string, string> Criteria(params string[] keysAndValues)
        {
            var criteria = new Dictionary<string, string>();
            for (int i = 0; i + 1 < keysAndValues.Length; i += 2)
            {
                criteria.Add(keysAndValues[i], keysAndValues[i + 1]);
            }
            return criteria;
        }

        /// <summary>
        /// The first calculation with the tax type: its record number, default rate and default
        /// maximum. All three are 0 when there is none.
        /// </summary>
        private static void GetCalculation(Source source, int taxType, out int calc, out decimal rate, out decimal maximum)
        {
            string data = source.GetField("payded", "recnum,dftrte,dftmax", Criteria("taxtyp", taxType.ToString()));
            calc = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            rate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            maximum = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
        }

        /// <summary>
        /// The employee's own settings for the first calculation with the tax type: rate, maximum,
        /// and whether the employee has a row for it at all and whether that row is active.
        /// </summary>
        private static void GetEmployeeCalculation(Source source, decimal employee, int taxType,
            out decimal rate, out decimal maximum, out bool hasRow, out bool isActive)
        {
            int calc;
            decimal calcRate, calcMaximum;
            GetCalculation(source, taxType, out calc, out calcRate, out calcMaximum);

            rate = 0;
            maximum = 0;
            hasRow = false;
            isActive = false;
            if (calc == 0)
            {
                return;
            }

            string data = source.GetField("empqtd", "recnum,dedrte,dedmax,active",
                Criteria("recnum", employee.ToString(), "clcnum", calc.ToString()));
            if (data.Length == 0)
            {
                return;
            }

            hasRow = true;
            MBString.Str_Nxt_Stx(ref data, "\t");
            rate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            maximum = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            isActive = MBString.Str_Nxt_Stx(ref data, "\t").Trim().ToUpper() == "Y";
        }

        #endregion

        #region Social insurance calculations (FICA / Medicare, CPP / EI)

        /// <summary>
        /// Reads the employee Social Security (CPP) and Medicare (EI) calculations: their rates and
        /// record numbers. Returns the Social Security (CPP) default maximum.
        /// </summary>
        public static decimal Fic_Max(Connection connection, ref decimal ficaRate, ref decimal medicareRate, ref int ficaCalc, ref int medicareCalc)
        {
            decimal medicareMaximum = 0, secondRate = 0, secondMaximum = 0, ficaMaximum = 0;
            int secondCalc = 0;
            return Fic_Max(new Source(connection), ref ficaRate, ref medicareRate, ref ficaMaximum, ref medicareMaximum, ref ficaCalc, ref medicareCalc, ref secondRate, ref secondMaximum, ref secondCalc);
        }

        /// <summary>
        /// Reads the employee Social Security (CPP), Medicare (EI) and second CPP calculations:
        /// rate, default maximum and record number of each. Returns the first maximum.
        /// </summary>
        public static decimal Fic_Max(Connection connection, ref decimal ficaRate, ref decimal medicareRate, ref decimal ficaMaximum, ref decimal medicareMaximum,
            ref int ficaCalc, ref int medicareCalc, ref decimal secondRate, ref decimal secondMaximum, ref int secondCalc)
        {
            return Fic_Max(new Source(connection), ref ficaRate, ref medicareRate, ref ficaMaximum, ref medicareMaximum, ref ficaCalc, ref medicareCalc, ref secondRate, ref secondMaximum, ref secondCalc);
        }

        public static decimal Fic_Max(Transaction transaction, ref decimal ficaRate, ref decimal medicareRate, ref decimal ficaMaximum, ref decimal medicareMaximum,
            ref int ficaCalc, ref int medicareCalc, ref decimal secondRate, ref decimal secondMaximum, ref int secondCalc)
        {
            return Fic_Max(new Source(transaction), ref ficaRate, ref medicareRate, ref ficaMaximum, ref medicareMaximum, ref ficaCalc, ref medicareCalc, ref secondRate, ref secondMaximum, ref secondCalc);
        }

        /// <summary>
        /// Same as Fic_Max, from the snapshot of the payroll year.
        /// </summary>
        public static decimal Fic_Max_FromSnapShot(Connection connection, ref decimal ficaRate, ref decimal medicareRate, ref decimal ficaMaximum, ref decimal medicareMaximum,
            ref int ficaCalc, ref int medicareCalc, ref decimal secondRate, ref decimal secondMaximum, ref int secondCalc, int year)
        {
            return Fic_Max(new Source(connection, year), ref ficaRate, ref medicareRate, ref ficaMaximum, ref medicareMaximum, ref ficaCalc, ref medicareCalc, ref secondRate, ref secondMaximum, ref secondCalc);
        }

        public static decimal Fic_Max_FromSnapShot(Transaction transaction, ref decimal ficaRate, ref decimal medicareRate, ref decimal ficaMaximum, ref decimal medicareMaximum,
            ref int ficaCalc, ref int medicareCalc, ref decimal secondRate, ref decimal secondMaximum, ref int secondCalc, int year)
        {
            return Fic_Max(new Source(transaction, year), ref ficaRate, ref medicareRate, ref ficaMaximum, ref medicareMaximum, ref ficaCalc, ref medicareCalc, ref secondRate, ref secondMaximum, ref secondCalc);
        }

        private static decimal Fic_Max(Source source, ref decimal ficaRate, ref decimal medicareRate, ref decimal ficaMaximum, ref decimal medicareMaximum,
            ref int ficaCalc, ref int medicareCalc, ref decimal secondRate, ref decimal secondMaximum, ref int secondCalc)
        {
            GetCalculation(source, EmployeeSocialInsurance, out ficaCalc, out ficaRate, out ficaMaximum);
            GetCalculation(source, EmployeeMedicare, out medicareCalc, out medicareRate, out medicareMaximum);
            GetCalculation(source, EmployeeSecondCpp, out secondCalc, out secondRate, out secondMaximum);
            return ficaMaximum;
        }

        /// <summary>
        /// Reads the employer Social Security (CPP), Medicare (EI) and second CPP calculations:
        /// rate and record number of each.
        /// </summary>
        public static void Fic_Emr(Connection connection, out decimal employerFicaRate, ref decimal employerMedicareRate, out int employerFicaCalc,
            out int employerMedicareCalc, ref decimal employerSecondRate, out int employerSecondCalc)
        {
            Fic_Emr(new Source(connection), out employerFicaRate, ref employerMedicareRate, out employerFicaCalc, out employerMedicareCalc, ref employerSecondRate, out employerSecondCalc);
        }

        public static void Fic_Emr_FromSnapShot(Connection connection, out decimal employerFicaRate, ref decimal employerMedicareRate, out int employerFicaCalc,
            out int employerMedicareCalc, ref decimal employerSecondRate, out int employerSecondCalc, int year)
        {
            Fic_Emr(new Source(connection, year), out employerFicaRate, ref employerMedicareRate, out employerFicaCalc, out employerMedicareCalc, ref employerSecondRate, out employerSecondCalc);
        }

        private static void Fic_Emr(Source source, out decimal employerFicaRate, ref decimal employerMedicareRate, out int employerFicaCalc,
            out int employerMedicareCalc, ref decimal employerSecondRate, out int employerSecondCalc)
        {
            decimal unusedMaximum;
            GetCalculation(source, EmployerSocialInsurance, out employerFicaCalc, out employerFicaRate, out unusedMaximum);
            GetCalculation(source, EmployerMedicare, out employerMedicareCalc, out employerMedicareRate, out unusedMaximum);
            GetCalculation(source, EmployerSecondCpp, out employerSecondCalc, out employerSecondRate, out unusedMaximum);
        }

        /// <summary>
        /// FICA status of the employee: 0 when the employee Social Security or Medicare
        /// calculation is active for the employee, 1 (exempt) when neither is.
        /// </summary>
        public static int Pay_Emp_Fic(Connection connection, decimal employee)
        {
            return Pay_Emp_Fic(new Source(connection), employee);
        }

        public static int Pay_Emp_Fic(Transaction transaction, decimal employee)
        {
            return Pay_Emp_Fic(new Source(transaction), employee);
        }

        public static int Pay_Emp_Fic_FromSnapShot(Connection connection, decimal employee, int year)
        {
            return Pay_Emp_Fic(new Source(connection, year), employee);
        }

        public static int Pay_Emp_Fic_FromSnapShot(Transaction transaction, decimal employee, int year)
        {
            return Pay_Emp_Fic(new Source(transaction, year), employee);
        }

        private static int Pay_Emp_Fic(Source source, decimal employee)
        {
            decimal rate, maximum;
            bool hasRow, ficaActive, medicareActive;
            GetEmployeeCalculation(source, employee, EmployeeSocialInsurance, out rate, out maximum, out hasRow, out ficaActive);
            GetEmployeeCalculation(source, employee, EmployeeMedicare, out rate, out maximum, out hasRow, out medicareActive);
            return (ficaActive || medicareActive) ? 0 : 1;
        }

        /// <summary>
        /// True when the employer Social Security calculation is not active for the employee
        /// (the employer's share is switched off for employees hired under the HIRE Act).
        /// </summary>
        public static bool IsEmployerFicaDisabled(Connection connection, decimal employee)
        {
            return IsEmployerFicaDisabled(new Source(connection), employee);
        }

        public static bool IsEmployerFicaDisabled_FromSnapShot(Connection connection, decimal employee, int year)
        {
            return IsEmployerFicaDisabled(new Source(connection, year), employee);
        }

        private static bool IsEmployerFicaDisabled(Source source, decimal employee)
        {
            decimal rate, maximum;
            bool hasRow, isActive;
            GetEmployeeCalculation(source, employee, EmployerSocialInsurance, out rate, out maximum, out hasRow, out isActive);
            return !isActive;
        }

        #region The employee's own rates and maximums

        public static decimal Emp_Fica_Rate(Connection connection, decimal employee) => EmployeeRate(new Source(connection), employee, EmployeeSocialInsurance);
        public static decimal Emp_Fica_Max(Connection connection, decimal employee) => EmployeeMaximum(new Source(connection), employee, EmployeeSocialInsurance);
        public static decimal Emp_Medicare_Rate(Connection connection, decimal employee) => EmployeeRate(new Source(connection), employee, EmployeeMedicare);
        public static decimal Emp_Medicare_Max(Connection connection, decimal employee) => EmployeeMaximum(new Source(connection), employee, EmployeeMedicare);
        public static decimal Emp_SecondCPP_Rate(Connection connection, decimal employee) => EmployeeRate(new Source(connection), employee, EmployeeSecondCpp);
        public static decimal Emp_SecondCPP_Max(Connection connection, decimal employee) => EmployeeMaximum(new Source(connection), employee, EmployeeSecondCpp);

        public static decimal Emp_Fica_Rate_FromSnapShot(Connection connection, decimal employee, int year) => EmployeeRate(new Source(connection, year), employee, EmployeeSocialInsurance);
        public static decimal Emp_Fica_Max_FromSnapShot(Connection connection, decimal employee, int year) => EmployeeMaximum(new Source(connection, year), employee, EmployeeSocialInsurance);
        public static decimal Emp_Medicare_Rate_FromSnapShot(Connection connection, decimal employee, int year) => EmployeeRate(new Source(connection, year), employee, EmployeeMedicare);
        public static decimal Emp_Medicare_Max_FromSnapShot(Connection connection, decimal employee, int year) => EmployeeMaximum(new Source(connection, year), employee, EmployeeMedicare);
        public static decimal Emp_SecondCPP_Rate_FromSnapShot(Connection connection, decimal employee, int year) => EmployeeRate(new Source(connection, year), employee, EmployeeSecondCpp);
        public static decimal Emp_SecondCPP_Max_FromSnapShot(Connection connection, decimal employee, int year) => EmployeeMaximum(new Source(connection, year), employee, EmployeeSecondCpp);

        private static decimal EmployeeRate(Source source, decimal employee, int taxType)
        {
            decimal rate, maximum;
            bool hasRow, isActive;
            GetEmployeeCalculation(source, employee, taxType, out rate, out maximum, out hasRow, out isActive);
            return rate;
        }

        private static decimal EmployeeMaximum(Source source, decimal employee, int taxType)
        {
            decimal rate, maximum;
            bool hasRow, isActive;
            GetEmployeeCalculation(source, employee, taxType, out rate, out maximum, out hasRow, out isActive);
            return maximum;
        }

        /// <summary>
        /// The employee's employer Social Security (CPP) rate and maximum. hasEmployerInfo is
        /// true when the employee has an active row for that calculation, so there is something
        /// to compare with the calculation's own rate.
        /// </summary>
        public static void Get_Emr_Fica_Info_From_Employee(Connection connection, decimal employee, out decimal rate, out decimal maximum, out bool hasEmployerInfo)
        {
            GetEmployerInfo(new Source(connection), employee, EmployerSocialInsurance, out rate, out maximum, out hasEmployerInfo);
        }

        public static void Get_Emr_Fica_Info_From_Employee_FromSnapShot(Connection connection, decimal employee, out decimal rate, out decimal maximum, out bool hasEmployerInfo, int year)
        {
            GetEmployerInfo(new Source(connection, year), employee, EmployerSocialInsurance, out rate, out maximum, out hasEmployerInfo);
        }

        /// <summary>
        /// Canada: the employee's employer CPP and second CPP rates and maximums; hasEmployerInfo
        /// as above, for the employer CPP calculation.
        /// </summary>
        public static void Get_Emr_Fica_Info_From_Employee(Connection connection, decimal employee, out decimal rate, out decimal maximum,
            out decimal secondRate, out decimal secondMaximum, out bool hasEmployerInfo)
        {
            Get_Emr_Fica_Info_From_Employee(new Source(connection), employee, out rate, out maximum, out secondRate, out secondMaximum, out hasEmployerInfo);
        }

        public static void Get_Emr_Fica_Info_From_Employee_FromSnapShot(Connection connection, decimal employee, out decimal rate, out decimal maximum,
            out decimal secondRate, out decimal secondMaximum, out bool hasEmployerInfo, int year)
        {
            Get_Emr_Fica_Info_From_Employee(new Source(connection, year), employee, out rate, out maximum, out secondRate, out secondMaximum, out hasEmployerInfo);
        }

        private static void Get_Emr_Fica_Info_From_Employee(Source source, decimal employee, out decimal rate, out decimal maximum,
            out decimal secondRate, out decimal secondMaximum, out bool hasEmployerInfo)
        {
            bool unused;
            GetEmployerInfo(source, employee, EmployerSocialInsurance, out rate, out maximum, out hasEmployerInfo);
            GetEmployerInfo(source, employee, EmployerSecondCpp, out secondRate, out secondMaximum, out unused);
        }

        /// <summary>
        /// The employee's employer Medicare (EI) rate and maximum.
        /// </summary>
        public static void Get_Emr_Medicare_Info_From_Employee(Connection connection, decimal employee, out decimal rate, out decimal maximum)
        {
            bool unused;
            GetEmployerInfo(new Source(connection), employee, EmployerMedicare, out rate, out maximum, out unused);
        }

        public static void Get_Emr_Medicare_Info_From_Employee_FromSnapShot(Connection connection, decimal employee, out decimal rate, out decimal maximum, int year)
        {
            bool unused;
            GetEmployerInfo(new Source(connection, year), employee, EmployerMedicare, out rate, out maximum, out unused);
        }

        private static void GetEmployerInfo(Source source, decimal employee, int taxType, out decimal rate, out decimal maximum, out bool hasEmployerInfo)
        {
            bool hasRow, isActive;
            GetEmployeeCalculation(source, employee, taxType, out rate, out maximum, out hasRow, out isActive);
            hasEmployerInfo = hasRow && isActive;
        }

        #endregion

        #endregion

        #region Canada Pension Plan age rules

        /// <summary>
        /// CPP (and QPP) are paid from the month after the employee turns 18. CPP stops after the
        /// month the employee turns 70; QPP (isQuebec) has no upper age. Wages paid outside those
        /// months are excluded from pensionable earnings. An unknown birth date excludes nothing.
        /// </summary>
        public static bool AreWagesExcludedFromCPPEarnings(string employeeBirthDate, string checkDate, bool isQuebec)
        {
            if (!MBDate.MbIsDate(employeeBirthDate) || !MBDate.MbIsDate(checkDate))
            {
                return false;
            }

            string eighteenDate = MBDate.AddYears(employeeBirthDate, 18);
            string seventyDate = MBDate.AddYears(employeeBirthDate, 70);
            int checkYear = MBDate.GetYearValue(checkDate);
            int checkMonth = MBDate.GetMonthValue(checkDate);
            int eighteenYear = MBDate.GetYearValue(eighteenDate);
            int seventyYear = MBDate.GetYearValue(seventyDate);

            if (checkYear < eighteenYear || (checkYear == eighteenYear && checkMonth <= MBDate.GetMonthValue(eighteenDate)))
            {
                return true;
            }

            if (!isQuebec && (checkYear > seventyYear || (checkYear == seventyYear && checkMonth > MBDate.GetMonthValue(seventyDate))))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The part of an annual CPP (QPP) maximum that applies in the year: in the year the
        /// employee turns 18 only the months after the birthday month count, in the year a CPP
        /// contributor turns 70 only the months up to and including it; years wholly outside the
        /// contributing ages give 0. Example: 3,867.50 in the year of an 18th birthday in
        /// September gives 3,867.50 × 3 / 12. An unknown birth date leaves the maximum whole.
        /// </summary>
        public static decimal ApplicableMaximumAmountForCPP(decimal annualMaximum, string employeeBirthDate, int year, bool isQuebec)
        {
            if (!MBDate.MbIsDate(employeeBirthDate))
            {
                return annualMaximum;
            }

            string eighteenDate = MBDate.AddYears(employeeBirthDate, 18);
            string seventyDate = MBDate.AddYears(employeeBirthDate, 70);
            int eighteenYear = MBDate.GetYearValue(eighteenDate);
            int seventyYear = MBDate.GetYearValue(seventyDate);

            if (year < eighteenYear || (!isQuebec && year > seventyYear))
            {
                return 0;
            }

            if (year == eighteenYear)
            {
                return annualMaximum * (12 - MBDate.GetMonthValue(eighteenDate)) / 12;
            }

            if (!isQuebec && year == seventyYear)
            {
                return annualMaximum * MBDate.GetMonthValue(seventyDate) / 12;
            }

            return annualMaximum;
        }

        #endregion

        #region Payroll calculations in use

        /// <summary>
        /// True when any timecard (tmcddd) line uses the calculation.
        /// </summary>
        public static bool IsPayrollCalcUsed(Connection connection, int calcNumber)
        {
            return MiddleMan.RecordExists(connection, "tmcddd", calcNumber.ToString(), "clcnum");
        }

        #endregion

        #region Pay types

        // paytyp columns, in the order of the pay type grid (menu 5-3-10).
        private const string PayTypeFields = "recnum,typnme,shtnme,abbnme,systyp,dftsys,tmeacr";

        /// <summary>
        /// Every pay type the company has set up, in record number order.
        /// </summary>
        public static List<PayType> GetCustomPayTypes(Connection connection)
        {
            return GetCustomPayTypes(new Source(connection));
        }

        public static List<PayType> GetCustomPayTypes(Transaction transaction)
        {
            return GetCustomPayTypes(new Source(transaction));
        }

        private static List<PayType> GetCustomPayTypes(Source source)
        {
            var payTypes = new List<PayType>();
            foreach (string[] row in source.Read("paytyp", PayTypeFields, string.Empty, "recnum"))
            {
                payTypes.Add(new PayType
                {
                    RecordNumber = (int)MBString.Str_Num_Val(row[1]),
                    TypeName = row[2].Trim(),
                    ShortName = row[3].Trim(),
                    AbbreviatedName = row[4].Trim(),
                    SystemPayType = (int)MBString.Str_Num_Val(row[5]),
                    IsDefaultForSystempayType = IsTrue(row[6]),
                    IsSubjectToTimeOffAccrual = IsTrue(row[7]),
                });
            }
            return payTypes;
        }

        /// <summary>
        /// Pay type record number → its system pay type.
        /// </summary>
        public static Dictionary<int, int> GetSystemPayTypes(Connection connection)
        {
            return GetCustomPayTypes(connection).ToDictionary(x => x.RecordNumber, x => x.SystemPayType);
        }

        public static Dictionary<int, int> GetSystemPayTypes(Transaction transaction)
        {
            return GetCustomPayTypes(transaction).ToDictionary(x => x.RecordNumber, x => x.SystemPayType);
        }

        /// <summary>
        /// The record number, as text, of the pay type marked default for the system pay type;
        /// without one, the first pay type of that system type; an empty string when there is
        /// none at all.
        /// </summary>
        public static string GetDefaultPayType(Connection connection, int systemPayType)
        {
            PayType payType = GetDefaultPayType(GetCustomPayTypes(connection), systemPayType);
            return payType == null ? string.Empty : payType.RecordNumber.ToString();
        }

        /// <summary>
        /// The abbreviation of the default pay type of the system pay type (chosen as in
        /// GetDefaultPayType); an empty string when there is none.
        /// </summary>
        public static string GetDefaultPayTypeAbbreviation(Connection connection, int systemPayType)
        {
            PayType payType = GetDefaultPayType(GetCustomPayTypes(connection), systemPayType);
            return payType == null ? string.Empty : payType.AbbreviatedName;
        }

        private static PayType GetDefaultPayType(List<PayType> payTypes, int systemPayType)
        {
            return payTypes.FirstOrDefault(x => x.SystemPayType == systemPayType && x.IsDefaultForSystempayType)
                ?? payTypes.FirstOrDefault(x => x.SystemPayType == systemPayType);
        }

        /// <summary>
        /// Flags are stored as 1/0, Y/N or True/False.
        /// </summary>
        private static bool IsTrue(string value)
        {
            string flag = (value ?? string.Empty).Trim().ToUpper();
            return flag == "Y" || flag == "TRUE" || (flag.Length > 0 && MBString.Str_Num_Val(flag) != 0);
        }

        #endregion

        #region Out-of-state income tax withholding

        // The MscTbl key of the "Use Out-of-State Income Tax Withholding Rules" option (5-2-3).
        private const string OutOfStateWithholdingKey = "M5M2M3OutOfStateWithholding";

        // States with no income tax on wages.
        private static readonly HashSet<string> StatesWithoutIncomeTax = new HashSet<string> { "AK", "FL", "NV", "NH", "SD", "TN", "TX", "WA", "WY" };

        // Resident states that withhold only the difference when the other state's tax is less.
        private static readonly HashSet<string> StatesWithholdingTheDifference = new HashSet<string> { "GA", "NC", "OR" };

        /// <summary>
        /// Whether the out-of-state withholding option is on. Stored as True/False or as a number.
        /// </summary>
        public static bool IsOutOfStateWithholdingEnabled(Connection connection)
        {
            return IsOutOfStateWithholdingEnabled(new Source(connection));
        }

        private static bool IsOutOfStateWithholdingEnabled(Source source)
        {
            string key = MBString.Str_Pad_Wrd(OutOfStateWithholdingKey, 150, false);
            return IsTrue(source.GetField("MscTbl", "DtaLin", Criteria("dtanme", key)));
        }

        /// <summary>
        /// Whether the home state withholds on its residents' wages earned in the work state.
        /// Only with the out-of-state option on, and only for a home state that taxes wages:
        /// a state that withholds the difference does so wherever the work is; the others only
        /// when the work state has no income tax.
        /// </summary>
        public static bool IsOutOfStateWagesSubjectToHomeStateWithholding(Connection connection, string homeState, string workState)
        {
            return IsOutOfStateWagesSubjectToHomeStateWithholding(new Source(connection), homeState, workState);
        }

        public static bool IsOutOfStateWagesSubjectToHomeStateWithholding(Transaction transaction, string homeState, string workState)
        {
            return IsOutOfStateWagesSubjectToHomeStateWithholding(new Source(transaction), homeState, workState);
        }

        private static bool IsOutOfStateWagesSubjectToHomeStateWithholding(Source source, string homeState, string workState)
        {
            string home = (homeState ?? string.Empty).Trim().ToUpper();
            string work = (workState ?? string.Empty).Trim().ToUpper();
            if (home.Length == 0 || work.Length == 0 || home == work || StatesWithoutIncomeTax.Contains(home))
            {
                return false;
            }

            if (!IsOutOfStateWithholdingEnabled(source))
            {
                return false;
            }

            return IsStateWithholdingDifferentialOnOutOfStateWages(home) || StatesWithoutIncomeTax.Contains(work);
        }

        /// <summary>
        /// Whether the resident state withholds only the difference between its tax and the
        /// other state's tax on out-of-state wages.
        /// </summary>
        public static bool IsStateWithholdingDifferentialOnOutOfStateWages(string homeState)
        {
            return StatesWithholdingTheDifference.Contains((homeState ?? string.Empty).Trim().ToUpper());
        }

        #endregion

        #region Payroll records and snapshots

        /// <summary>
        /// Reads one payroll record (payrec) by record number.
        /// </summary>
        public static PayrollRecord GetPayrollRecord(Transaction transaction, decimal record)
        {
            PayrollRecord payrollRecord = new PayrollRecord();
            payrollRecord.RecordNumber = record;
            string cols = "empnum,qtrnum,strprd,payprd,perdim,chkdte,grspay,salary," +
                "vacatn,payrt1,payrt2,payrt3,taxste,paytyp,advnce,_idnum,accsck,fedsck," +
                "ovthrs,ovtpay,prmhrs,prmpay,ttlhrs,status";
            string data = MiddleMan.GetField(transaction, "payrec", cols, record.ToString(), "recnum");
            payrollRecord.EmployeeNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.QuaterNumber = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.PeriodStart = MBString.Str_Nxt_Stx(ref data, "\t");
            payrollRecord.PeriodEnd = MBString.Str_Nxt_Stx(ref data, "\t");
            payrollRecord.PerDiem = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.CheckDate = MBString.Str_Nxt_Stx(ref data, "\t");
            payrollRecord.GrossPay = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.Salary = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.Vacation = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.PayRate1 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.PayRate2 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.PayRate3 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.TaxState = MBString.Str_Nxt_Stx(ref data, "\t").Trim();
            payrollRecord.PayType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.Advance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.IDNumber = MBString.Str_Nxt_Stx(ref data, "\t");
            payrollRecord.AccruedSick = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.AccruedFederalSick = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.OvertimeHours = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.OvertimePay = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.PremiumHours = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.PremiumPay = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.TotalHours = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            payrollRecord.Status = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            return payrollRecord;
        }

        /// <summary>
        /// Copies one row of a payroll table into the snapshot of the payroll year, for a year
        /// that was snapshotted before the row existed (an employee added later). Every column
        /// the two tables share is copied; the snapshot row takes the year in payrollyear.
        /// Nothing is copied when the snapshot already holds the row.
        /// </summary>
        public static void AddSingleRecordToSnapShot(Transaction transaction, string table, string keyField, decimal keyValue, int year)
        {
            string key = "[" + keyField.Replace("]", "]]") + "]";
            string safeTable = "[" + table.Replace("]", "]]") + "]";
            using (Command command = transaction.CreateCommand())
            {
                command.SetParameter("year", year);
                command.SetParameter("key", keyValue);
                if (Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM [dbo_SnapShot]." + safeTable + " WHERE " + key + " = @key AND [payrollyear] = @year")) > 0)
                {
                    return;
                }
            }

            List<string> columns = SnapShotColumns(transaction, table);

            if (columns.Count == 0 || !columns.Contains(key))
            {
                return;
            }

            string columnList = string.Join(",", columns);
            using (Command command = transaction.CreateCommand())
            {
                command.SetParameter("year", year);
                command.SetParameter("key", keyValue);
                command.ExecuteNonQuery(
                    "INSERT INTO [dbo_SnapShot]." + safeTable + " ([payrollyear]," + columnList + ") " +
                    "SELECT @year," + columnList + " FROM [dbo]." + safeTable + " WHERE " + key + " = @key");
            }
        }

        /// <summary>
        /// The columns a payroll table shares with its snapshot table, bracketed, in the live
        /// table's order (computed columns and payrollyear left out); none when the company has no
        /// snapshot table for it.
        /// </summary>
        private static List<string> SnapShotColumns(Transaction transaction, string table)
        {
            var columns = new List<string>();
            using (Command command = transaction.CreateCommand())
            {
                command.SetParameter("table", table);
                using (Reader reader = command.ExecuteQuery(
                    "SELECT [live].[name] FROM [sys].[columns] [live] " +
                    "JOIN [sys].[columns] [snap] ON [snap].[name] = [live].[name] AND [snap].[object_id] = OBJECT_ID(N'[dbo_SnapShot].' + QUOTENAME(@table)) " +
                    "WHERE [live].[object_id] = OBJECT_ID(N'[dbo].' + QUOTENAME(@table)) AND [live].[is_computed] = 0 AND [live].[name] <> N'payrollyear' " +
                    "ORDER BY [live].[column_id]"))
                {
                    while (reader.Read())
                    {
                        columns.Add("[" + reader.GetString(0).Replace("]", "]]") + "]");
                    }
                }
            }

            return columns;
        }

        /// <summary>
        /// The payroll year to close: the open payroll year (dbprps.pryear), or while none is set
        /// the year of the first computed or posted payroll record's check date; 0 when there is
        /// no payroll.
        /// </summary>
        public static int DetermineClosingYear(Connection connection)
        {
            using (Command command = connection.CreateCommand())
            {
                object payrollYear = command.ExecuteScalar("SELECT TOP 1 CAST([pryear] as int) FROM [dbo].[dbprps]");
                if (payrollYear != null && payrollYear != DBNull.Value && Convert.ToInt32(payrollYear) > 0)
                {
                    return Convert.ToInt32(payrollYear);
                }

                object firstCheckDate = command.ExecuteScalar("SELECT TOP 1 [chkdte] FROM [dbo].[payrec] WHERE [status] IN (2, 3) AND [chkdte] IS NOT NULL ORDER BY [chkdte]");
                return firstCheckDate == null || firstCheckDate == DBNull.Value ? 0 : Convert.ToDateTime(firstCheckDate).Year;
            }
        }

        /// <summary>
        /// Closes the payroll year (5-3-8 Close Payroll Year, and the archives before their copy):
        /// the year-end state of every payroll table is kept as that year's snapshot rows
        /// ([dbo_SnapShot] tables, payrollyear = year; a year closed again is snapshotted anew),
        /// which the reports, the prior-year payroll record edits and the archive's restore read,
        /// and the open payroll year (dbprps.pryear) moves on to the next year, so the year's
        /// payroll records count as closed. A later open year is left as it is.
        /// </summary>
        public static void ClosePayroll(Connection connection, int year)
        {
            using (Transaction transaction = connection.BeginTransaction())
            {
                foreach (string table in SnapShot.GetSnapShotTables())
                {
                    List<string> columns = SnapShotColumns(transaction, table);
                    if (columns.Count == 0)
                    {
                        continue;
                    }

                    string safeTable = "[" + table.Replace("]", "]]") + "]";
                    string columnList = string.Join(",", columns);
                    using (Command command = transaction.CreateCommand())
                    {
                        command.SetParameter("year", year);
                        command.ExecuteNonQuery("DELETE FROM [dbo_SnapShot]." + safeTable + " WHERE [payrollyear] = @year");
                        command.ExecuteNonQuery(
                            "INSERT INTO [dbo_SnapShot]." + safeTable + " ([payrollyear]," + columnList + ") " +
                            "SELECT @year," + columnList + " FROM [dbo]." + safeTable);
                    }
                }

                using (Command command = transaction.CreateCommand())
                {
                    command.SetParameter("nextYear", year + 1);
                    command.ExecuteNonQuery("UPDATE [dbo].[dbprps] SET [pryear] = @nextYear WHERE [pryear] < @nextYear");
                }

                transaction.Commit();
            }
        }

        #endregion
    }
}
