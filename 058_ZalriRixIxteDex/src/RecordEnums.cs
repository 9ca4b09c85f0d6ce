// Older copies of enums that 011 ZalriRix.IxteDex builds from its own files (eOperationMode.cs, eGTO.cs, ...);
// moved here from ApplicationInfo.cs so that file can be linked into 011 for the enums only it has. Not built.
using System;

namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Specifies the data the user has selected for import
    /// </summary>
    public enum eOperationMode
    {
        /// <summary>
        /// We are importing data from Tax Solution for online forms
        /// </summary>
        Normal,
        /// <summary>
        /// We are importing data from Tax Solution to track history
        /// </summary>
        History,
        /// <summary>
        /// We are importing data for EFW
        /// </summary>
        Register
    }

    /// <summary>
    /// Enum for processing format
    /// Looking for First Columns that are equals to the request
    /// </summary>
    public enum eFFD
    {
        /// <summary>
        /// Unlike the tag-led enums, position 0 here is the form name, and the value columns follow
        /// in this order.
        /// </summary>
        FormName,
        FieldName,
        ItemNumber,
        FieldValue,
        State
    }

    /// <summary>
    /// Enum for process GTO
    /// Data for history type file IL-9081 only
    /// </summary>
    public enum eGTO
    {
        /// <summary>
        /// Many names match eGEN but the order differs. FUTALiability is 10 here and 12 in eGEN,
        /// and EIC is 11 here and 10 in eGEN. A position from one layout is not valid in the other.
        /// </summary>
        CheckDate,
        GrossPay,
        NetPay,
        SSWages,
        SSLiability,
        MedicareWages,
        MedicareLiability,
        FedWages,
        FedWithholdingLiability,
        TaxableFUTAWages,
        FUTALiability,
        EIC,
        SSTips,
        TotalFUTAWages,
        PayPeriodStart,
        PayPeriodEnd,
        NineFortyDeposit,
        NineFortyOneDeposit,
        NineFortyThreeDeposit,
        NineFortyFiveDeposit,
        SSEmployerMatch,
        MedicareEmployerMatch
    }

    /// <summary>
    /// Enum for processing GEN - general data
    /// </summary>
    public enum eGEN
    {
        /// <summary>
        /// The last two members, AdditionalMedicareTax (18) and AdditionalMedicareWages (19), have
        /// no match in eGTO.
        /// </summary>
        CheckDate,
        GrossPay,
        NetPay,
        SSWages,
        SSWithheld,
        MedicareWages,
        MedicareWithheld,
        FedWages,
        FedWithheld,
        TaxableFUTAWages,
        EIC,
        SSTips,        
        FUTALiability,
        TotalFUTAWages,
        PayPeriodStart,
        PayPeriodEnd,
        SSEmployerMatch,
        MedicareEmployerMatch,
        AdditionalMedicareTax,
        AdditionalMedicareWages
    }

    /// <summary>
    /// Enum for process EMP - Employee
    /// </summary>
    public enum eEMP
    {
        FirstName,
        MiddleName,
        LastName,
        NameSuffix,
        SSN,
        AddressLine1,
        City,
        County,
        CountyCode,
        State,
        ZIPCode,
        Country,
        CountryCode,
        ForeignPostalCode,
        Weeks,
        Days,
        GrossPay,
        NetPay,
        /// <summary>
        /// PP121, PP122 and PP123 are used as they stand. Only their places in the layout, 18 to
        /// 20, are fixed here.
        /// </summary>
        PP121,
        PP122,
        PP123,
        Female,
        Disabled,
        HireDate,
        FireDate,
        MedicalCoverageDate,
        BirthDate,
        PayRate,
        Exemptions,
        PayType,
        Fulltime,
        Title,
        StateOfHire,
        WorkType,
        Hours,
        HealthBenefits,
        PhoneNumber,
        Seasonal,
        WorkersCompClass,
        WorkersCompSubclass,
        SUTAState,
        MaritalStatus,
        EmployeeID,
        StatutoryEmployee,
        RetirementPlan,
        ThirdPartySickPay,
        DirectDeposit,
        AddressLine2,
        Changed,
        EmailAddress,
        ElectronicW2,
        ForeignStateOrProvince,
        RehireDate,
        EmploymentCode,
        OccupationTitleOrCode,
        GeographicCode,
        PensionDate,
        NationalIDNumber,
        InternalID,
        CanadaPensionPlanQuebecPensionPlanExempt,
        EmploymentInsuranceExempt,
        ProvincialParentalInsurancePlanExempt,
        StateExemptions,
        Ethnicity
    }

    /// <summary>
    /// Enum for process RCP - Recepient
    /// </summary>
    public enum eRCP
    {
        RCP,
        RecepientTIN,
        TINType,
        CompanyName,
        FirstName,
        MiddleName,
        LastName,
        Name,
        AdditionalNames,
        AddressLine1,
        AddressLine2,
        City,
        State,
        ZIPCode,
        AccountNumber,
        SecondTINNotice,
        Changed,
        ForeignStateOrProvince,
        ForeignPostalCode,
        CountryCode,
        RecipientTypeCode,
        NationalIDNumber,
        InternalID,
        NationalEIN,
        Electronic1099,
        EmailAddress,
        FATCA,
        SortText
    }

    /// <summary>
    /// Enum for process PYR - Payer
    /// </summary>
    public enum ePYR
    {
        PYR,
        PayerTIN,
        CompanyName,
        FirstName,
        MiddleName,
        LastName,
        Name,
        TranserAgent,
        AddressLine1,
        AddressLine2,
        City,
        State,
        ZIPCode,
        PhoneNumber,
        PayersRTN,
        Title,
        ContactName,
        EmailAddress,
        FaxNumber,
        ForeignStateOrProvince,
        ForeignPostalCode,
        CountryCode,
        NationalIDNumber
    }

    /// <summary>
    /// Enum for process EJW - Earnings Break Down
    /// </summary>
    public enum eEJW
    {
        /// <summary>
        /// Each hours group is seven per-day slots numbered 1 to 7, led by its rate. Regular covers
        /// 14 to 20, overtime 22 to 28 and double time 30 to 36. Fringe benefit hours 1 to 7 come
        /// later, at 44 to 50, after the cash fringe overtime and double-time rates.
        /// </summary>
        JobId,
        WeekEndDate,
        WorkClassification,
        JobGross,
        TotalGross,
        FICA,
        FWH,
        SWH,
        SUI,
        SDI,
        Other,
        Net,
        RegularHourlyRate,
        CashFringeHourlyRate,
        RegularHours1,
        RegularHours2,
        RegularHours3,
        RegularHours4,
        RegularHours5,
        RegularHours6,
        RegularHours7,
        OvertimeHourlyRate,
        OvertimeHours1,
        OvertimeHours2,
        OvertimeHours3,
        OvertimeHours4,
        OvertimeHours5,
        OvertimeHours6,
        OvertimeHours7,
        DoubleTimeHourlyRate,
        DoubleTimeHours1,
        DoubleTimeHours2,
        DoubleTimeHours3,
        DoubleTimeHours4,
        DoubleTimeHours5,
        DoubleTimeHours6,
        DoubleTimeHours7,
        SS,
        Medicare,
        ClassLevel,
        ClassPercent,
        CashFringeOvertimeHourlyRate,
        CashFringeDoubleTimeHourlyRate,
        FringeBenefitHours1,
        FringeBenefitHours2,
        FringeBenefitHours3,
        FringeBenefitHours4,
        FringeBenefitHours5,
        FringeBenefitHours6,
        FringeBenefitHours7,
        CheckNumber,
        WorkClassificationCode,
        TotalHours,
        NonPrevailing
    }

    /// <summary>
    /// Enum for process ESI - Employee State Income
    /// </summary>
    public enum eESI
    {
        /// <summary>
        /// Up to PayPeriodEnd (11) this matches eELI member for member. After it come Commissions
        /// (12) and Allowances (13), so AccountNumber is 14 here but 12 in eELI.
        /// </summary>
        State,
        CheckDate,
        PIM_ID,
        TotalWagesAndTips,
        TaxableWagesAndTips,
        Tips,
        Amount,
        Hours,
        Days,
        Weeks,
        PayPeriodStart,
        PayPeriodEnd,
        Commissions,
        Allowances,
        AccountNumber
    }

    /// <summary>
    /// Enum for process ELI - Employee Local Income
    /// </summary>
    public enum eELI
    {
        /// <summary>
        /// There are no Commissions or Allowances, so AccountNumber follows PayPeriodEnd directly
        /// at 12.
        /// </summary>
        State,
        CheckDate,
        PIM_ID,
        TotalWagesAndTips,
        TaxableWagesAndTips,
        Tips,
        Amount,
        Hours,
        Days,
        Weeks,
        PayPeriodStart,
        PayPeriodEnd,
        AccountNumber
    }

    /// <summary>
    /// Indicates a type of history filter
    /// </summary>
    public enum eHistoryFilter
    {
        /// <summary>
        /// All is 0, so a filter left at its default value selects All.
        /// </summary>
        All,
        Payroll,
        /// <summary>
        /// The member name is used as written.
        /// </summary>
        l099,
        Contractor,
        HR
    }

}
