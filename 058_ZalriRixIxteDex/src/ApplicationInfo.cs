/*
 * Declares enumerations whose members name the fields of several extract record types, plus a
 * result code for an update check. Each record enum begins with a member spelled like its own
 * record tag and then lists that record's fields. All the record enums use implicit numbering from
 * zero, so a member's integer value is its position in the declaration. The update-check enum
 * alone sets an explicit starting value.
 */
using System;

namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Implements the "ROE" record for the extract file: R = Roe Record, OE = First two
    /// characters of the "Form Name" specifier
    /// </summary>
    public enum eROE
    {
        /// <summary>
        /// ROE takes the value 0 and each later member counts up by one, so inserting, removing or
        /// reordering a member shifts the integer value of every member after it.
        /// </summary>
        ROE,
        SerialNumber,
        SerialNumberOfROEAmended,
        PayrollReferenceNumber,
        PayPeriodType,
        FirstDayWorked,
        LastDayForWhichPaid,
        FinalPayPeriodEndingDate,
        Occupation,
        ExpectedDateOfRecall,
        ExpectedRecallCode,
        TotalInsurableHours,
        TotalInsurableEarnings,
        /// <summary>
        /// The 53 per-period earnings members run consecutively from 13 for PayPeriod1 to 65 for
        /// PayPeriod53, so pay period n has the value 12 + n.
        /// </summary>
        PayPeriod1_InsurableEarnings,
        PayPeriod2_InsurableEarnings,
        PayPeriod3_InsurableEarnings,
        PayPeriod4_InsurableEarnings,
        PayPeriod5_InsurableEarnings,
        PayPeriod6_InsurableEarnings,
        PayPeriod7_InsurableEarnings,
        PayPeriod8_InsurableEarnings,
        PayPeriod9_InsurableEarnings,
        PayPeriod10_InsurableEarnings,
        PayPeriod11_InsurableEarnings,
        PayPeriod12_InsurableEarnings,
        PayPeriod13_InsurableEarnings,
        PayPeriod14_InsurableEarnings,
        PayPeriod15_InsurableEarnings,
        PayPeriod16_InsurableEarnings,
        PayPeriod17_InsurableEarnings,
        PayPeriod18_InsurableEarnings,
        PayPeriod19_InsurableEarnings,
        PayPeriod20_InsurableEarnings,
        PayPeriod21_InsurableEarnings,
        PayPeriod22_InsurableEarnings,
        PayPeriod23_InsurableEarnings,
        PayPeriod24_InsurableEarnings,
        PayPeriod25_InsurableEarnings,
        PayPeriod26_InsurableEarnings,
        PayPeriod27_InsurableEarnings,
        PayPeriod28_InsurableEarnings,
        PayPeriod29_InsurableEarnings,
        PayPeriod30_InsurableEarnings,
        PayPeriod31_InsurableEarnings,
        PayPeriod32_InsurableEarnings,
        PayPeriod33_InsurableEarnings,
        PayPeriod34_InsurableEarnings,
        PayPeriod35_InsurableEarnings,
        PayPeriod36_InsurableEarnings,
        PayPeriod37_InsurableEarnings,
        PayPeriod38_InsurableEarnings,
        PayPeriod39_InsurableEarnings,
        PayPeriod40_InsurableEarnings,
        PayPeriod41_InsurableEarnings,
        PayPeriod42_InsurableEarnings,
        PayPeriod43_InsurableEarnings,
        PayPeriod44_InsurableEarnings,
        PayPeriod45_InsurableEarnings,
        PayPeriod46_InsurableEarnings,
        PayPeriod47_InsurableEarnings,
        PayPeriod48_InsurableEarnings,
        PayPeriod49_InsurableEarnings,
        PayPeriod50_InsurableEarnings,
        PayPeriod51_InsurableEarnings,
        PayPeriod52_InsurableEarnings,
        PayPeriod53_InsurableEarnings,
        /// <summary>
        /// Numbering continues at 66 here, right after the last pay period, and ends at 97 with
        /// CertificationDate.
        /// </summary>
        ReasonForIssuingROE,
        ReasonForIssuingROEComment,
        ReasonForIssuingThisROEContact,
        ReasonForIssuingThisROEPhone,
        VacationPay,
        VacationPay_Description,
        StatutoryHolidayPay1,
        StatutoryHolidayPayDate1,
        StatutoryHolidayPay2,
        StatutoryHolidayPayDate2,
        StatutoryHolidayPay3,
        StatutoryHolidayPayDate3,
        OtherMonies1,
        OtherMoniesCode1,
        OtherMonies2,
        OtherMoniesCode2,
        OtherMonies3,
        OtherMoniesCode3,
        Comments,
        PaidSickLeavePayment,
        PaidSickLeavePaymentDate,
        PaidSickLeavePaymentCheckBox,
        GroupWageLossIndemnityPayment,
        GroupWageLossIndemnityPaymentDate,
        GroupWageLossIndemnityPaymentCheckBox,
        Maternity_Parental_CompassionateCareLeavePayment,
        Maternity_Parental_CompassionateCareLeavePaymentDate,
        Maternity_Parental_CompassionateCareLeavePaymentCheckBox,
        Language,
        TelephoneNumberOfIssuer,
        CertificationPerson,
        CertificationDate
    }

    /// <summary>
    /// Enum for process T09
    /// Looking for First Columns that are equals to the request
    /// </summary>
    public enum eT50
    {
        /// <summary>
        /// T50 is 0 and ConstructionSubcontractorPayments is 1.
        /// </summary>
        T50,
        ConstructionSubcontractorPayments
    }

    /// <summary>
    /// Enum for process 09M
    /// Looking for First Columns that are equals to the request
    /// </summary>
    public enum eRMS
    {
        /// <summary>
        /// Numbering again starts at 0 with the tag member, which gives TaxWithheld the value 4.
        /// </summary>
        RMS,
        State,
        PayersStateNumber,
        TaxableAmount,
        TaxWithheld
    }

    /// <summary>
    /// Enum for process 94F
    /// Looking for First Columns that are equals to the request
    /// </summary>
    public enum eRMG
    {
        /// <summary>
        /// The tag member is 0, and DestinationState, the last member, is 15.
        /// </summary>
        RMG,
        Rents,
        Royalties,
        OtherIncome,
        FederalTaxWithheld,
        FishingBoatProceeds,
        MedicalPayments,
        NonemployeeCompensation,
        SubstitutePayments,
        PayerMadeDirectSales,
        CropInsuranceProceeds,
        ExcessGoldenParachute,
        ProceedsPaidToAttorney,
        Section409ADeferrals,
        Section409AIncome,
        DestinationState
    }

    /// <summary>
    /// Enum for process 92E
    /// </summary>
    public enum eRIG
    {
        /// <summary>
        /// RIG is 0 here. Members that share a name across these enums need not share a value:
        /// DestinationState is 8 in this enum but 15 in eRMG, so values cannot be exchanged by name
        /// between enums.
        /// </summary>
        RIG,
        InterestIncome,
        EarlyWithdrawalPenalty,
        InterestOnSavingsBonds,
        FederalTaxWithheld,
        InvestmentExpenses,
        TaxExemptInterest,
        PrivateActivityBondInterest,
        DestinationState,
        TaxExemptBondCUSIPNumber
    }

    /// <summary>
    /// Failure is the only negative value. The members after it count up from there, giving
    /// NoUpdate 0, MandatoryUpdate 1 and OptionalUpdate 2.
    /// </summary>
    public enum eUpdateCheckResult
    {
        /// <summary>
        /// Because NoUpdate is 0, a default-initialized eUpdateCheckResult field or variable reads
        /// as NoUpdate, not Failure.
        /// </summary>
        Failure = -1,
        NoUpdate,
        MandatoryUpdate,
        OptionalUpdate
    }
}
