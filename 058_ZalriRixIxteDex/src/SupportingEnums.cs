using System;

namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Report type - specifies the type of report
    /// </summary>
    public enum ReportPeriod
    {
        /// <summary>No period specified</summary>
        Any = 0, // 000
        /// <summary>Annual report</summary>
        Annual = 1, // 001
        /// <summary>Quarterly report</summary>
        Quarterly = 2, // 010
        /// <summary>Monthly report</summary>
        Monthly = 3, // 011
        /// <summary>Daily report</summary>
        Daily = 4, // 100
        /// <summary>Weekly Jury Service Pay</summary>
        WeeklyJob = 91,

        /// <summary>
        /// The binary comments show each value's bits. The low three bits of 99 are the same as
        /// Monthly's, so these values are not independent flags.
        /// </summary>
        None = 99 //1100011
    }

    ///<summary>
    /// FormType - Specifies the form category type
    /// </summary>
    public enum FormType
    {
        /// <summary>Identifies a federal form</summary>
        Federal = 0,
        /// <summary>Identifies a state form</summary>
        State = 1,
        /// <summary>Identifies a local form</summary>
        Local = 2,
        /// <summary>Identifies federal unemployment insurance form</summary>
        FUTA = 3,
        /// <summary>Identifies state unemployment insurance form</summary>
        SUTA = 4,
        /// <summary>Identifies New Hire form</summary>
        NewHire = 5,
        /// <summary>Identifies state sales tax form</summary>
        SalesTax = 6,
        /// <summary>Identifies direct deposit form</summary>
        DirectDeposit = 7,
        /// <summary>Identifies W2 form</summary>
        W2 = 8,
        /// <summary>Identifies state SUTA</summary>
        State_SUTA = 9,
        /// <summary>Identifies 1099 form</summary>
        l099 = 10,
        /// <summary>Identifies combination 1099 and W2 form</summary>
        W2_1099 = 11,
        /// <summary>Identifies Certified Payroll form</summary>
        CertifiedPayroll = 12,
        /// <summary>Identifies ACA form</summary>
        ACA = 13,
        /// <summary>HR file</summary>
        HR = 91,
        /// <summary>Unknown form type</summary>
        UNKNOWN = 98,
        /// <summary>Blank form is to be created</summary>
        BlankForm = 99
    }

    /// <summary>
    /// Data breakout
    /// </summary>
    public enum DataBreakout
    {
        /// <summary>
        /// These values are one lower than their ReportPeriod counterparts: Annual is 0 here but 1
        /// in ReportPeriod. Convert between the two explicitly rather than casting.
        /// </summary>
        Annual = 0,
        Quarterly = 1,
        Monthly = 2,
        Daily = 3
    }

    /// <summary>
    /// Employee Benefits Enumeration
    /// </summary>
    public enum eEFB
    {
        /// <summary>Benefits ID</summary>
        FBId = 0,
        /// <summary>Hourly sick calculation rate</summary>
        HourlyRate = 1
    }

    /// <summary>
    /// Employer Benefits Enumeration
    /// </summary>
    public enum eCFB
    {
        /// <summary>Benefits Id (PK)</summary>
        FBId,
        /// <summary>Benefit Type (PK)</summary>
        BenefitType,
        /// <summary>Benefit Name (PK)</summary>
        BenefitName,
        /// <summary>Benefit Address Line 1</summary>
        Address,
        /// <summary>Benefit City</summary>
        City,
        /// <summary>Benefit State</summary>
        State,
        /// <summary>Zip Code (#####-####)</summary>
        ZipCode,
        /// <summary>Telephone number</summary>
        PhoneNumber,
        /// <summary>Benefits administrator's account number</summary>
        AccountNumber,
        /// <summary>Contact Person</summary>
        ContactPerson
    }

    /// <summary>
    /// Employee Contract Job Information Enumeration
    /// </summary>
    public enum eCJI
    {
        /// <summary>
        /// Values follow declaration order, from JobId = 0 to PC_PhoneNumber = 26, giving 27
        /// fields. Inserting a member shifts every index after it.
        /// </summary>
        JobId,

        Subcontractor,

        ProjectName,

        ProjectNumber,

        Location,

        ContractorType,

        AwardingContractor,

        /// <summary>
        /// AC_ fields belong to the awarding contractor; PC_ fields below belong to the prime
        /// contractor.
        /// </summary>
        AC_Address,


        AC_City,

        AC_State,

        AC_ZipCode,

        AC_PhoneNumber,

        AwardDate,

        FederalProjectNumber,

        StateProjectNumber,

        LicenseNumber,

        ContractAmount,

        County,

        EstimatedCompletionDate,

        EstimatedPercentComplete,

        TypeOfWork,

        PrimeContractor,

        PC_Address,

        PC_City,

        PC_State,

        PC_ZipCode,

        PC_PhoneNumber
    }

    /// <summary>
    /// Enumeration to be used with CLI
    /// </summary>
    public enum eCLI
    {
        /// <summary>State Code</summary>
        State,
        /// <summary>Check Date for first check this employee was paid a contract</summary>
        CheckDate,
        /// <summary>State tax or county or city tax etc.</summary>
        PIM_ID,
        /// <summary>Account Number for specified tax</summary>
        AccountNumber,
        /// <summary>Total wages and tips of employee, regardless of wage type</summary>
        TotalWagesAndTips,
        /// <summary>Total wages and tips subject to specified tax</summary>
        TaxableWagesAndTips,
        /// <summary>Total tips subject to specified tax.</summary>
        Tips,
        /// <summary>Dollars received. (JobTitle.Amount + CheckStub.Amounts)</summary>
        Amount,
        /// <summary>Hourly pay rate.  (JobTitle.Rate)</summary>
        Rate,
        /// <summary>Number of work hours. (JobTitle.Hrs)</summary>
        Hours,
        /// <summary>Number of work days.  (JobTitle.Days)</summary>
        Days,
        /// <summary>Number of work weeks.  (JobTitle.Weeks)</summary>
        Weeks,
        /// <summary>Period start date. (JobTitle.PayPeriodStartDate)</summary>
        PayPeriodStart,
        /// <summary> Period ending date.  (JobTitle.PayPeriodEndDate)</summary>
        PayPeriodEnd
    }

    /// <summary>
    /// Enumeration for providing subcontractor's job payment info
    /// </summary>
    public enum eCLP
    {
        /// <summary>Section 11 - State Code</summary>
        State,
        /// <summary>Section 11 - Date of Payment</summary>
        CheckDate,
        /// <summary>Section 11 - Tax ID e.g. State Tax, County Tax, City Tax</summary>
        PIM_ID,
        /// <summary>Section 11 - Dollars paid thru MM/DD/CCYY</summary>
        Payment,
        /// <summary>Section 11 - Date of Payment MM/DD/CCYY</summary>
        PaymentDate
    }

    /// <summary>
    /// Enumeration to be used with CMP parm array
    /// </summary>
    public enum eCMP
    {
        /// <summary>Payroll Name</summary>
        Name,
        /// <summary>Company Trade Name or Dba Name</summary>
        TradeName,
        /// <summary>Company Address Line 1</summary>
        Address1,
        /// <summary>Company Address Line 2</summary>
        Address2,
        /// <summary>Payroll City</summary>
        City,
        /// <summary>Payroll State</summary>
        State,
        /// <summary>Payroll County</summary>
        County,
        /// <summary>Payroll County Code</summary>
        CountyCode,
        /// <summary>Zip Code (#####-####)</summary>
        ZIPCode,
        /// <summary>Payroll Country</summary>
        Country,
        /// <summary>Payroll Country Code (Currently not used)</summary>
        CountryCode,
        /// <summary>Payroll Foreign Postal Code</summary>
        ForeignPostalCode,
        /// <summary>DBA or trade name of business.</summary>
        DoingBusinessAsName,
        /// <summary>Location within taxing authority - such as fire department, police department, hospital department, etc.</summary>
        Branch,
        /// <summary>Location within taxing authority.  Generally used to identify county region such as police zone, or fire district.</summary>
        TaxArea,
        /// <summary>Telephone number</summary>
        PhoneNumber,
        /// <summary>Telephone extension</summary>
        PhoneExt,
        /// <summary>Fax number</summary>
        FaxNumber,
        /// <summary>Payroll Industry Code</summary>
        IndustryCode,
        /// <summary>Payroll EIN</summary>
        EIN,
        /// <summary>Payroll State ID</summary>
        StateID,
        /// <summary>Payroll State Unemployment Account Number</summary>
        StateUnemploymentID,
        /// <summary>Payroll Contact Title</summary>
        ContactTitle,
        /// <summary>Payroll Contact Name</summary>
        ContactName,
        /// <summary>Payroll Contact Phone Number</summary>
        ContactPhone,
        /// <summary>Payroll Contact Phone Extension</summary>
        ContactPhoneExt,
        /// <summary>Contact address. Conditionally used on certain forms with Employer Authorization sections.  Used in conjunction with contact name and contact phone number and email address.</summary>
        ContactAddress,
        /// <summary>Number of Employees</summary>
        NumberOfEmployees,
        /// <summary>FUTA Wage Base</summary>
        WageBase,
        /// <summary>Email Address Field. Conditionally used on certain forms with Employer Authorization sections. Used in conjunction with contact name and contact phone number and contact address.</summary>
        EmailAddress,
        /// <summary>Designee Name</summary>
        DesigneeName,
        /// <summary>Designee Phone Number</summary>
        DesigneePhone,
        /// <summary>Designee Personal Identification Number</summary>
        DesigneePIN,
        /// <summary>Termination Date</summary>
        TerminationDate,
        /// <summary>ForeignStateOrProvince</summary>
        ForeignStateOrProvince,
        /// <summary>NJ Employer Type</summary>
        EmploymentCode,
        /// <summary>National Identification Number of a company or an agency</summary>
        NationalIDNumber,
        /// <summary>Kind of Employer</summary>
        KindOfEmployer
    }

    /// <summary>
    /// Enumeration to be used with CSI
    /// </summary>
    public enum eCSI
    {
        /// <summary>State Code</summary>
        State,
        /// <summary>Check Date for first check this employee was paid a contract</summary>
        CheckDate,
        /// <summary>State tax or county or city tax etc.</summary>
        PIM_ID,
        /// <summary>Total wages and tips of employee, regardless of type of wage type</summary>
        TotalWagesAndTips,
        /// <summary>Total wages and tips subject to specified tax</summary>
        TaxableWagesAndTips,
        /// <summary>Total tips subject to specified tax.</summary>
        Tips,
        /// <summary>Dollars received. (JobTitle.Amount + CheckStub.Amounts)</summary>
        Amount,
        /// <summary>Hourly pay rate.  (JobTitle.Rate)</summary>
        Rate,
        /// <summary>Number of work hours. (JobTitle.Hrs)</summary>
        Hours,
        /// <summary>Number of work days.  (JobTitle.Days)</summary>
        Days,
        /// <summary>Number of work weeks.  (JobTitle.Weeks)</summary>
        Weeks,
        /// <summary>Period start date. (JobTitle.PayPeriodStartDate)</summary>
        PayPeriodStart,
        /// <summary> Period ending date.  (JobTitle.PayPeriodEndDate)</summary>
        PayPeriodEnd
    }

    /// <summary>
    /// Enumeration for providing subcontractor's job payment info
    /// </summary>
    public enum eCSP
    {
        /// <summary>Section 11 - State Code</summary>
        State,
        /// <summary>Section 11 - Date of Payment</summary>
        CheckDate,
        /// <summary>Section 11 - Tax ID e.g. State Tax, County Tax, City Tax</summary>
        PIM_ID,
        /// <summary>Section 11 - Dollars paid thru MM/DD/CCYY</summary>
        Payment,
        /// <summary>Section 11 - Date of Payment MM/DD/CCYY</summary>
        PaymentDate
    }

    /// <summary>
    /// Enumeration to be used with ECI parm array
    /// </summary>
    public enum eECI
    {
        /// <summary>Social Security Number (#########)</summary>
        SSN = 0,
        /// <summary>Birth Date (MM/DD/YYYY)</summary>
        BirthDate = 1,
        /// <summary>First Name</summary>
        FirstName = 2,
        /// <summary>Middle Name</summary>
        MiddleName = 3,
        /// <summary>Last Name</summary>
        LastName = 4,
        /// <summary>Suffix if present (Jr, Sr, etc...)</summary>
        Suffix = 5,

        /// <summary>Employee Affordable Coverage for January 2016</summary>
        JanCoverage = 6,
        /// <summary>Employee Affordable Coverage for February 2016</summary>
        FebCoverage = 7,
        /// <summary>Employee Affordable Coverage for March 2016</summary>
        MarCoverage = 8,
        /// <summary>Employee Affordable Coverage for April 2016</summary>
        AprCoverage = 9,
        /// <summary>Employee Affordable Coverage for May 2016</summary>
        MayCoverage = 10,
        /// <summary>Employee Affordable Coverage for June 2016</summary>
        JunCoverage = 11,
        /// <summary>Employee Affordable Coverage for July 2016</summary>
        JulCoverage = 12,
        /// <summary>Employee Affordable Coverage for August 2016</summary>
        AugCoverage = 13,
        /// <summary>Employee Affordable Coverage for September 2016</summary>
        SepCoverage = 14,
        /// <summary>Employee Affordable Coverage for October 2016</summary>
        OctCoverage = 15,
        /// <summary>Employee Affordable Coverage for November 2016</summary>
        NovCoverage = 16,
        /// <summary>Employee Affordable Coverage for December 2016</summary>
        DecCoverage = 17
    }

    /// <summary>
    /// ElectronicOnly is 0, then three values per month. For month m (1 to 12): offer code = 3m-2,
    /// employee share = 3m-1, safe harbor = 3m. For example, December gives 34, 35 and 36.
    /// </summary>
    public enum eECV
    {
        /// <summary>
        /// The values are explicit, so reordering lines does not change them, but each month's
        /// triple must stay contiguous for the formula to hold.
        /// </summary>
        ElectronicOnly = 0,

        //Offer of coverage code
        JanOfferOfCoverageCode = 1,

        //Employee required to contribute for self-only minimum essential coverage from an EMPLOYER-SPONSORED PLAN monthly amount
        JanEmployeeShare = 2,

        //Required if offer of coverage code 1A, 1B, 1D, or 1G is entered
        JanSafeHarborCode = 3,

        //Offer of coverage code
        FebOfferOfCoverageCode = 4,

        //Employee required to contribute for self-only minimum essential coverage from an EMPLOYER-SPONSORED PLAN monthly amount
        FebEmployeeShare = 5,

        //Required if offer of coverage code 1A, 1B, 1D, or 1G is entered
        FebSafeHarborCode = 6,

        //Offer of coverage code
        MarOfferOfCoverageCode = 7,

        //Employee required to contribute for self-only minimum essential coverage from an EMPLOYER-SPONSORED PLAN monthly amount
        MarEmployeeShare = 8,

        //Required if offer of coverage code 1A, 1B, 1D, or 1G is entered
        MarSafeHarborCode = 9,

        //Offer of coverage code
        AprOfferOfCoverageCode = 10,

        //Employee required to contribute for self-only minimum essential coverage from an EMPLOYER-SPONSORED PLAN monthly amount
        AprEmployeeShare = 11,

        //Required if offer of coverage code 1A, 1B, 1D, or 1G is entered
        AprSafeHarborCode = 12,

        //Offer of coverage code
        MayOfferOfCoverageCode = 13,

        //Employee required to contribute for self-only minimum essential coverage from an EMPLOYER-SPONSORED PLAN monthly amount
        MayEmployeeShare = 14,

        //Required if offer of coverage code 1A, 1B, 1D, or 1G is entered
        MaySafeHarborCode = 15,

        //Offer of coverage code
        JunOfferOfCoverageCode = 16,

        //Employee required to contribute for self-only minimum essential coverage from an EMPLOYER-SPONSORED PLAN monthly amount
        JunEmployeeShare = 17,

        //Required if offer of coverage code 1A, 1B, 1D, or 1G is entered
        JunSafeHarborCode = 18,

        //Offer of coverage code
        JulOfferOfCoverageCode = 19,

        //Employee required to contribute for self-only minimum essential coverage from an EMPLOYER-SPONSORED PLAN monthly amount
        JulEmployeeShare = 20,

        //Required if offer of coverage code 1A, 1B, 1D, or 1G is entered
        JulSafeHarborCode = 21,

        //Offer of coverage code
        AugOfferOfCoverageCode = 22,

        //Employee required to contribute for self-only minimum essential coverage from an EMPLOYER-SPONSORED PLAN monthly amount
        AugEmployeeShare = 23,

        //Required if offer of coverage code 1A, 1B, 1D, or 1G is entered
        AugSafeHarborCode = 24,

        //Offer of coverage code
        SepOfferOfCoverageCode = 25,

        //Employee required to contribute for self-only minimum essential coverage from an EMPLOYER-SPONSORED PLAN monthly amount
        SepEmployeeShare = 26,

        //Required if offer of coverage code 1A, 1B, 1D, or 1G is entered
        SepSafeHarborCode = 27,

        //Offer of coverage code
        OctOfferOfCoverageCode = 28,

        //Employee required to contribute for self-only minimum essential coverage from an EMPLOYER-SPONSORED PLAN monthly amount
        OctEmployeeShare = 29,

        //Required if offer of coverage code 1A, 1B, 1D, or 1G is entered
        OctSafeHarborCode = 30,

        //Offer of coverage code
        NovOfferOfCoverageCode = 31,

        //Employee required to contribute for self-only minimum essential coverage from an EMPLOYER-SPONSORED PLAN monthly amount
        NovEmployeeShare = 32,

        //Required if offer of coverage code 1A, 1B, 1D, or 1G is entered
        NovSafeHarborCode = 33,

        //Offer of coverage code
        DecOfferOfCoverageCode = 34,

        //Employee required to contribute for self-only minimum essential coverage from an EMPLOYER-SPONSORED PLAN monthly amount
        DecEmployeeShare = 35,

        //Required if offer of coverage code 1A, 1B, 1D, or 1G is entered
        DecSafeHarborCode = 36,

        /// <summary>Code identified the origin of the policy</summary>
        PolicyOriginCode = 37,

        /// <summary>Code identifying health policy self-funded by the policy holder</summary>
        SelfInsuredEmployeeIndicator = 38,

        /// <summary>A numeric code representing the month that the employer’s health insurance plan year begins.</summary>
        PlanStartMonth = 39
    }

    /// <summary>
    /// Seven header fields take 0 to 6, then five values per month starting at 7+5(m-1). For
    /// example, December starts at 62 and ends at 66, giving 67 fields.
    /// </summary>
    public enum eALE
    {
        DesignatedGovernmentEntityIndicator = 0,
        AggregatedALEGroupMemberIndicator = 1,
        SelfInsuredEmployerIndicator = 2,
        COEQualifyingOfferMethod = 3,
        COE_QualifyingOfferMethodTransitionRelief = 4,
        COE_Section4980HTransitionRelief = 5,
        COE_98PercentOfferMethod = 6,
        /// <summary>
        /// Each month's block runs in this order: indicator, full-time count, total count,
        /// aggregated group, transition relief.
        /// </summary>
        JanMinEssentialCovIndicator = 7,
        JanFullTimeEmpCount = 8,
        JanTotalEmpCount = 9,
        JanAggregatedGroupIndicator = 10,
        JanTransitionReliefIndicator = 11,

        FebMinEssentialCovIndicator = 12,
        FebFullTimeEmpCount = 13,
        FebTotalEmpCount = 14,
        FebAggregatedGroupIndicator = 15,
        FebTransitionReliefIndicator = 16,

        MarMinEssentialCovIndicator = 17,
        MarFullTimeEmpCount = 18,
        MarTotalEmpCount = 19,
        MarAggregatedGroupIndicator = 20,
        MarTransitionReliefIndicator = 21,

        AprMinEssentialCovIndicator = 22,
        AprFullTimeEmpCount = 23,
        AprTotalEmpCount = 24,
        AprAggregatedGroupIndicator = 25,
        AprTransitionReliefIndicator = 26,

        MayMinEssentialCovIndicator = 27,
        MayFullTimeEmpCount = 28,
        MayTotalEmpCount = 29,
        MayAggregatedGroupIndicator = 30,
        MayTransitionReliefIndicator = 31,

        JunMinEssentialCovIndicator = 32,
        JunFullTimeEmpCount = 33,
        JunTotalEmpCount = 34,
        JunAggregatedGroupIndicator = 35,
        JunTransitionReliefIndicator = 36,

        JulMinEssentialCovIndicator = 37,
        JulFullTimeEmpCount = 38,
        JulTotalEmpCount = 39,
        JulAggregatedGroupIndicator = 40,
        JulTransitionReliefIndicator = 41,

        AugMinEssentialCovIndicator = 42,
        AugFullTimeEmpCount = 43,
        AugTotalEmpCount = 44,
        AugAggregatedGroupIndicator = 45,
        AugTransitionReliefIndicator = 46,

        SepMinEssentialCovIndicator = 47,
        SepFullTimeEmpCount = 48,
        SepTotalEmpCount = 49,
        SepAggregatedGroupIndicator = 50,
        SepTransitionReliefIndicator = 51,

        OctMinEssentialCovIndicator = 52,
        OctFullTimeEmpCount = 53,
        OctTotalEmpCount = 54,
        OctAggregatedGroupIndicator = 55,
        OctTransitionReliefIndicator = 56,

        NovMinEssentialCovIndicator = 57,
        NovFullTimeEmpCount = 58,
        NovTotalEmpCount = 59,
        NovAggregatedGroupIndicator = 60,
        NovTransitionReliefIndicator = 61,

        DecMinEssentialCovIndicator = 62,
        DecFullTimeEmpCount = 63,
        DecTotalEmpCount = 64,
        DecAggregatedGroupIndicator = 65,
        DecTransitionReliefIndicator = 66
    }
}
