// Codes that this part compares with stored payroll values but that no other part defines.
// Values come from the numbers the code and its older copy (059) use for the same things:
// payded.taxtyp 1-4 (014 Payroll), 1-6 federal taxes and 7-10, 13, 20-21 state and local
// (QueryManager.PayrollCalcs.cs), 5 federal, 6 FUTA, 7 and 6 the Canadian PIM cut-offs, 11 EIC, 12 PPIP and
// calc type 5 (059), 22-23 the per-state family-leave pair (079 Frm5_2_2), pay periods 1-4
// (NumberOfPayrollPeriodsPerYear), offer of coverage 1 = "1A", 8 = "1H" (MBString.GetOfferOfCoverageCode).
namespace ZalriRix.BusinessObjects
{
    public enum TaxType
    {
        None = 0,
        CPP = 1,
        FederalLocal = 1,
        Pension = 2,
        Federal = 5,
        CityLocal = 6,
        PrivateHealthService = 7,
        ProvinceLocal = 8,
        QPIPCalcOnly = 8,
        QueryReporting_CalcOnly = 9,
        PPIP = 12,
        SocialSecurityPerson = 12
    }

    public enum CalcType
    {
        Vacation = 5
    }
}

namespace ZalriRix.DataAccess
{
    public class Employee
    {
        public enum PayPeriod
        {
            WeeklyPeriod = 1,
            BiWeeklyPeriod = 2,
            SemiMonthlyPeriod = 3,
            MonthlyPeriod = 4
        }
    }
}

namespace ZalriRix.ZenteRio
{
    public class PCAMap
    {
        public enum eTaxEmployerType
        {
            None = 0,
            Social = 1,
            Medicare = 2,
            SocialEmployer = 3,
            MedicareEmployer = 4,
            Federal = 5,
            FutaEmployer = 6,
            State = 7,
            Unemployment = 8,
            SuiEmployer = 9,
            AdvanceEarnedIncomeCredit = 11,
            SdiEmployee = 20,
            SdiEmployer = 21,
            FamilyLeaveEmployee = 22,
            FamilyLeaveEmployer = 23
        }
    }

    public class AcaMonthlyInfo
    {
        public enum OfferOfCoverageType
        {
            QualifyingOfferMECSingleAllEss = 1,
            QualifyingOfferMECSingleAndChildren = 1,
            NoMECNotEligible = 8
        }
    }
}
