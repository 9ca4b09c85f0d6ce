/*
 * Describes the ROE record and lets callers fill one. ROEMap stores string values under the names
 * of eROE members. ROE.Definition returns the ordered element names: the record name, twelve
 * header fields, 53 numbered pay-period earnings fields, and then the reason, vacation, holiday,
 * other-money, leave-payment, language and certification fields. Nothing in these classes ties the
 * two together: ROEMap accepts any eROE member without checking it against Definition. A listed
 * name that was never set reads back as an empty string through GetData.
 */
using ZalriRix.IxteDex;

/**
 * 
 * ROE xml definition
 */

namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Holds the values for a single ROE. All storage is in the base dictionary, which uses the
    /// default case-sensitive string comparer, so a key read back with GetData must match the enum
    /// member's name exactly. Values are kept as strings, so amounts, hours and dates keep whatever
    /// format the caller supplied.
    /// </summary>
    public class ROEMap : AssemblerMap
    {
        /// <summary>
        /// Turns the eROE member into its name and passes it to the protected base SetData. Each
        /// member can be set only once per instance. A second call for the same field, such as the
        /// same PayPeriod earnings, throws ArgumentException from Dictionary.Add and the first
        /// value stays. The base offers no way to remove or replace an entry.
        /// </summary>
        public void SetData(eROE fieldName, string value)
        {
            // If fieldName is a number with no named eROE member, ToString yields its digits, and
            // those digits become the key.
            this.SetData(fieldName.ToString(), value);
        }
    }

    /// <summary>
    /// Holds only the static layout of the ROE record and keeps no state. Its element names match
    /// the tags in the XML sketch below, one for one and in the same order.
    /// </summary>
    internal class ROE
    {
        /**
        * <ROE>
        * <SerialNumber>eSerialNumber</SerialNumber>
        * <SerialNumberOfROEAmended>eSerialNumberOfROEAmended</SerialNumberOfROEAmended>
        * <PayrollReferenceNumber>ePayrollReferenceNumber</PayrollReferenceNumber>
        * <PayPeriodType>ePayPeriodType</PayPeriodType>
        * <FirstDayWorked>eFirstDayWorked</FirstDayWorked>
        * <LastDayForWhichPaid>eLastDayForWhichPaid</LastDayForWhichPaid>
        * <FinalPayPeriodEndingDate>eFinalPayPeriodEndingDate</FinalPayPeriodEndingDate>
        * <Occupation>eOccupation</Occupation>
        * <ExpectedDateOfRecall>eExpectedDateOfRecall</ExpectedDateOfRecall>
        * <ExpectedRecallCode>eExpectedRecallCode</ExpectedRecallCode>
        * <TotalInsurableHours>eTotalInsurableHours</TotalInsurableHours>
        * <TotalInsurableEarnings>eTotalInsurableEarnings</TotalInsurableEarnings>
        * <PayPeriod1_InsurableEarnings>ePayPeriod1_InsurableEarnings</PayPeriod1_InsurableEarnings>
        * <PayPeriod2_InsurableEarnings>ePayPeriod2_InsurableEarnings</PayPeriod2_InsurableEarnings>
        * <PayPeriod3_InsurableEarnings>ePayPeriod3_InsurableEarnings</PayPeriod3_InsurableEarnings>
        * <PayPeriod4_InsurableEarnings>ePayPeriod4_InsurableEarnings</PayPeriod4_InsurableEarnings>
        * <PayPeriod5_InsurableEarnings>ePayPeriod5_InsurableEarnings</PayPeriod5_InsurableEarnings>
        * <PayPeriod6_InsurableEarnings>ePayPeriod6_InsurableEarnings</PayPeriod6_InsurableEarnings>
        * <PayPeriod7_InsurableEarnings>ePayPeriod7_InsurableEarnings</PayPeriod7_InsurableEarnings>
        * <PayPeriod8_InsurableEarnings>ePayPeriod8_InsurableEarnings</PayPeriod8_InsurableEarnings>
        * <PayPeriod9_InsurableEarnings>ePayPeriod9_InsurableEarnings</PayPeriod9_InsurableEarnings>
        * <PayPeriod10_InsurableEarnings>ePayPeriod10_InsurableEarnings</PayPeriod10_InsurableEarnings>
        * <PayPeriod11_InsurableEarnings>ePayPeriod11_InsurableEarnings</PayPeriod11_InsurableEarnings>
        * <PayPeriod12_InsurableEarnings>ePayPeriod12_InsurableEarnings</PayPeriod12_InsurableEarnings>
        * <PayPeriod13_InsurableEarnings>ePayPeriod13_InsurableEarnings</PayPeriod13_InsurableEarnings>
        * <PayPeriod14_InsurableEarnings>ePayPeriod14_InsurableEarnings</PayPeriod14_InsurableEarnings>
        * <PayPeriod15_InsurableEarnings>ePayPeriod15_InsurableEarnings</PayPeriod15_InsurableEarnings>
        * <PayPeriod16_InsurableEarnings>ePayPeriod16_InsurableEarnings</PayPeriod16_InsurableEarnings>
        * <PayPeriod17_InsurableEarnings>ePayPeriod17_InsurableEarnings</PayPeriod17_InsurableEarnings>
        * <PayPeriod18_InsurableEarnings>ePayPeriod18_InsurableEarnings</PayPeriod18_InsurableEarnings>
        * <PayPeriod19_InsurableEarnings>ePayPeriod19_InsurableEarnings</PayPeriod19_InsurableEarnings>
        * <PayPeriod20_InsurableEarnings>ePayPeriod20_InsurableEarnings</PayPeriod20_InsurableEarnings>
        * <PayPeriod21_InsurableEarnings>ePayPeriod21_InsurableEarnings</PayPeriod21_InsurableEarnings>
        * <PayPeriod22_InsurableEarnings>ePayPeriod22_InsurableEarnings</PayPeriod22_InsurableEarnings>
        * <PayPeriod23_InsurableEarnings>ePayPeriod23_InsurableEarnings</PayPeriod23_InsurableEarnings>
        * <PayPeriod24_InsurableEarnings>ePayPeriod24_InsurableEarnings</PayPeriod24_InsurableEarnings>
        * <PayPeriod25_InsurableEarnings>ePayPeriod25_InsurableEarnings</PayPeriod25_InsurableEarnings>
        * <PayPeriod26_InsurableEarnings>ePayPeriod26_InsurableEarnings</PayPeriod26_InsurableEarnings>
        * <PayPeriod27_InsurableEarnings>ePayPeriod27_InsurableEarnings</PayPeriod27_InsurableEarnings>
        * <PayPeriod28_InsurableEarnings>ePayPeriod28_InsurableEarnings</PayPeriod28_InsurableEarnings>
        * <PayPeriod29_InsurableEarnings>ePayPeriod29_InsurableEarnings</PayPeriod29_InsurableEarnings>
        * <PayPeriod30_InsurableEarnings>ePayPeriod30_InsurableEarnings</PayPeriod30_InsurableEarnings>
        * <PayPeriod31_InsurableEarnings>ePayPeriod31_InsurableEarnings</PayPeriod31_InsurableEarnings>
        * <PayPeriod32_InsurableEarnings>ePayPeriod32_InsurableEarnings</PayPeriod32_InsurableEarnings>
        * <PayPeriod33_InsurableEarnings>ePayPeriod33_InsurableEarnings</PayPeriod33_InsurableEarnings>
        * <PayPeriod34_InsurableEarnings>ePayPeriod34_InsurableEarnings</PayPeriod34_InsurableEarnings>
        * <PayPeriod35_InsurableEarnings>ePayPeriod35_InsurableEarnings</PayPeriod35_InsurableEarnings>
        * <PayPeriod36_InsurableEarnings>ePayPeriod36_InsurableEarnings</PayPeriod36_InsurableEarnings>
        * <PayPeriod37_InsurableEarnings>ePayPeriod37_InsurableEarnings</PayPeriod37_InsurableEarnings>
        * <PayPeriod38_InsurableEarnings>ePayPeriod38_InsurableEarnings</PayPeriod38_InsurableEarnings>
        * <PayPeriod39_InsurableEarnings>ePayPeriod39_InsurableEarnings</PayPeriod39_InsurableEarnings>
        * <PayPeriod40_InsurableEarnings>ePayPeriod40_InsurableEarnings</PayPeriod40_InsurableEarnings>
        * <PayPeriod41_InsurableEarnings>ePayPeriod41_InsurableEarnings</PayPeriod41_InsurableEarnings>
        * <PayPeriod42_InsurableEarnings>ePayPeriod42_InsurableEarnings</PayPeriod42_InsurableEarnings>
        * <PayPeriod43_InsurableEarnings>ePayPeriod43_InsurableEarnings</PayPeriod43_InsurableEarnings>
        * <PayPeriod44_InsurableEarnings>ePayPeriod44_InsurableEarnings</PayPeriod44_InsurableEarnings>
        * <PayPeriod45_InsurableEarnings>ePayPeriod45_InsurableEarnings</PayPeriod45_InsurableEarnings>
        * <PayPeriod46_InsurableEarnings>ePayPeriod46_InsurableEarnings</PayPeriod46_InsurableEarnings>
        * <PayPeriod47_InsurableEarnings>ePayPeriod47_InsurableEarnings</PayPeriod47_InsurableEarnings>
        * <PayPeriod48_InsurableEarnings>ePayPeriod48_InsurableEarnings</PayPeriod48_InsurableEarnings>
        * <PayPeriod49_InsurableEarnings>ePayPeriod49_InsurableEarnings</PayPeriod49_InsurableEarnings>
        * <PayPeriod50_InsurableEarnings>ePayPeriod50_InsurableEarnings</PayPeriod50_InsurableEarnings>
        * <PayPeriod51_InsurableEarnings>ePayPeriod51_InsurableEarnings</PayPeriod51_InsurableEarnings>
        * <PayPeriod52_InsurableEarnings>ePayPeriod52_InsurableEarnings</PayPeriod52_InsurableEarnings>
        * <PayPeriod53_InsurableEarnings>ePayPeriod53_InsurableEarnings</PayPeriod53_InsurableEarnings>
        * <ReasonForIssuingROE>eReasonForIssuingROE</ReasonForIssuingROE>
        * <ReasonForIssuingROEComment>eReasonForIssuingROEComment</ReasonForIssuingROEComment>
        * <ReasonForIssuingThisROEContact>eReasonForIssuingThisROEContact</ReasonForIssuingThisROEContact>
        * <ReasonForIssuingThisROEPhone>eReasonForIssuingThisROEPhone</ReasonForIssuingThisROEPhone>
        * <VacationPay>eVacationPay</VacationPay>
        * <VacationPay_Description>eVacationPay_Description</VacationPay_Description>
        * <StatutoryHolidayPay1>eStatutoryHolidayPay1</StatutoryHolidayPay1>
        * <StatutoryHolidayPayDate1>eStatutoryHolidayPayDate1</StatutoryHolidayPayDate1>
        * <StatutoryHolidayPay2>eStatutoryHolidayPay2</StatutoryHolidayPay2>
        * <StatutoryHolidayPayDate2>eStatutoryHolidayPayDate2</StatutoryHolidayPayDate2>
        * <StatutoryHolidayPay3>eStatutoryHolidayPay3</StatutoryHolidayPay3>
        * <StatutoryHolidayPayDate3>eStatutoryHolidayPayDate3</StatutoryHolidayPayDate3>
        * <OtherMonies1>eOtherMonies1</OtherMonies1>
        * <OtherMoniesCode1>eOtherMoniesCode1</OtherMoniesCode1>
        * <OtherMonies2>eOtherMonies2</OtherMonies2>
        * <OtherMoniesCode2>eOtherMoniesCode2</OtherMoniesCode2>
        * <OtherMonies3>eOtherMonies3</OtherMonies3>
        * <OtherMoniesCode3>eOtherMoniesCode3</OtherMoniesCode3>
        * <Comments>eComments</Comments>
        * <PaidSickLeavePayment>ePaidSickLeavePayment</PaidSickLeavePayment>
        * <PaidSickLeavePaymentDate>ePaidSickLeavePaymentDate</PaidSickLeavePaymentDate>
        * <PaidSickLeavePaymentCheckBox>ePaidSickLeavePaymentCheckBox</PaidSickLeavePaymentCheckBox>
        * <GroupWageLossIndemnityPayment>eGroupWageLossIndemnityPayment</GroupWageLossIndemnityPayment>
        * <GroupWageLossIndemnityPaymentDate>eGroupWageLossIndemnityPaymentDate</GroupWageLossIndemnityPaymentDate>
        * <GroupWageLossIndemnityPaymentCheckBox>eGroupWageLossIndemnityPaymentCheckBox</GroupWageLossIndemnityPaymentCheckBox>
        * <Maternity_Parental_CompassionateCareLeavePayment>eMaternity_Parental_CompassionateCareLeavePayment</Maternity_Parental_CompassionateCareLeavePayment>
        * <Maternity_Parental_CompassionateCareLeavePaymentDate>eMaternity_Parental_CompassionateCareLeavePaymentDate</Maternity_Parental_CompassionateCareLeavePaymentDate>
        * <Maternity_Parental_CompassionateCareLeavePaymentCheckBox>eMaternity_Parental_CompassionateCareLeavePaymentCheckBox</Maternity_Parental_CompassionateCareLeavePaymentCheckBox>
        * <Language>eLanguage</Language>
        * <TelephoneNumberOfIssuer>eTelephoneNumberOfIssuer</TelephoneNumberOfIssuer>
        * <CertificationPerson>eCertificationPerson</CertificationPerson>
        * <CertificationDate>eCertificationDate</CertificationDate>        
        * </ROE>
        */

        internal static string[]  Definition()
        {
            // Builds a new 98-element array on each call. Index 0 is the record name, and
            // SerialNumber through TotalInsurableEarnings take indices 1 to 12. Pay period N's
            // earnings sit at index N + 12, so PayPeriod1 is at 13 and PayPeriod53 at 65, and
            // ReasonForIssuingROE starts the tail at 66. The holiday and other-money fields
            // alternate amount with date or code (72 to 83), the three leave payments each take
            // amount, date and check box (85 to 93), and CertificationDate ends the list at 97.
            string[] typeElements =
                {
                "ROE",
                "SerialNumber",
                "SerialNumberOfROEAmended",
                "PayrollReferenceNumber",
                "PayPeriodType",
                "FirstDayWorked",
                "LastDayForWhichPaid",
                "FinalPayPeriodEndingDate",
                "Occupation",
                "ExpectedDateOfRecall",
                "ExpectedRecallCode",
                "TotalInsurableHours",
                "TotalInsurableEarnings",                
                "PayPeriod1_InsurableEarnings",
                "PayPeriod2_InsurableEarnings",
                "PayPeriod3_InsurableEarnings",
                "PayPeriod4_InsurableEarnings",
                "PayPeriod5_InsurableEarnings",
                "PayPeriod6_InsurableEarnings",
                "PayPeriod7_InsurableEarnings",
                "PayPeriod8_InsurableEarnings",
                "PayPeriod9_InsurableEarnings",
                "PayPeriod10_InsurableEarnings",
                "PayPeriod11_InsurableEarnings",
                "PayPeriod12_InsurableEarnings",
                "PayPeriod13_InsurableEarnings",
                "PayPeriod14_InsurableEarnings",
                "PayPeriod15_InsurableEarnings",
                "PayPeriod16_InsurableEarnings",
                "PayPeriod17_InsurableEarnings",
                "PayPeriod18_InsurableEarnings",
                "PayPeriod19_InsurableEarnings",
                "PayPeriod20_InsurableEarnings",
                "PayPeriod21_InsurableEarnings",
                "PayPeriod22_InsurableEarnings",
                "PayPeriod23_InsurableEarnings",
                "PayPeriod24_InsurableEarnings",
                "PayPeriod25_InsurableEarnings",
                "PayPeriod26_InsurableEarnings",
                "PayPeriod27_InsurableEarnings",
                "PayPeriod28_InsurableEarnings",
                "PayPeriod29_InsurableEarnings",
                "PayPeriod30_InsurableEarnings",
                "PayPeriod31_InsurableEarnings",
                "PayPeriod32_InsurableEarnings",
                "PayPeriod33_InsurableEarnings",
                "PayPeriod34_InsurableEarnings",
                "PayPeriod35_InsurableEarnings",
                "PayPeriod36_InsurableEarnings",
                "PayPeriod37_InsurableEarnings",
                "PayPeriod38_InsurableEarnings",
                "PayPeriod39_InsurableEarnings",
                "PayPeriod40_InsurableEarnings",
                "PayPeriod41_InsurableEarnings",
                "PayPeriod42_InsurableEarnings",
                "PayPeriod43_InsurableEarnings",
                "PayPeriod44_InsurableEarnings",
                "PayPeriod45_InsurableEarnings",
                "PayPeriod46_InsurableEarnings",
                "PayPeriod47_InsurableEarnings",
                "PayPeriod48_InsurableEarnings",
                "PayPeriod49_InsurableEarnings",
                "PayPeriod50_InsurableEarnings",
                "PayPeriod51_InsurableEarnings",
                "PayPeriod52_InsurableEarnings",
                "PayPeriod53_InsurableEarnings",
                "ReasonForIssuingROE",
                "ReasonForIssuingROEComment",
                "ReasonForIssuingThisROEContact",
                "ReasonForIssuingThisROEPhone",
                "VacationPay",
                "VacationPay_Description",
                "StatutoryHolidayPay1",
                "StatutoryHolidayPayDate1",
                "StatutoryHolidayPay2",
                "StatutoryHolidayPayDate2",
                "StatutoryHolidayPay3",
                "StatutoryHolidayPayDate3",
                "OtherMonies1",
                "OtherMoniesCode1",
                "OtherMonies2",
                "OtherMoniesCode2",
                "OtherMonies3",
                "OtherMoniesCode3",
                "Comments",
                "PaidSickLeavePayment",
                "PaidSickLeavePaymentDate",
                "PaidSickLeavePaymentCheckBox",
                "GroupWageLossIndemnityPayment",
                "GroupWageLossIndemnityPaymentDate",
                "GroupWageLossIndemnityPaymentCheckBox",
                "Maternity_Parental_CompassionateCareLeavePayment",
                "Maternity_Parental_CompassionateCareLeavePaymentDate",
                "Maternity_Parental_CompassionateCareLeavePaymentCheckBox",
                "Language",
                "TelephoneNumberOfIssuer",
                "CertificationPerson",
                "CertificationDate"  
            };
            // The caller gets its own array each time, so changing an entry does not affect later
            // calls. The list always holds all 53 pay-period fields, whatever any PayPeriodType
            // value says.
            return typeElements;
        }
    }
}
