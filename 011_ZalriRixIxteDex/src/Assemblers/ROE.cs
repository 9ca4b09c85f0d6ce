/*
 * Supplies the ROE record's field data and its template definition. ROEMap takes a value keyed by
 * an eROE member and passes the member's identifier text, from ToString, to the base
 * AssemblerMap.SetData. That text is the exact identifier, including doubled underscores, so a key
 * matches a Definition entry only if the two are spelled the same. ROE.Definition lists the record
 * tag followed by every field name in a fixed order. A new array is built on every call, so a
 * caller that changes the returned array doesn't affect later calls.
 */
namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an ROE record.  
    /// If any keys in the existing data map match a value in eROE, the pertinent value will be overridden.
    /// </summary>
    public class ROEMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public ROEMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eROE fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class ROE
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first element is the record tag "ROE"; the field names follow. The per-period
            // insurable earnings run PayPeriod1 through PayPeriod53 with no gaps. Numbered groups
            // aren't always kept together: StatutoryHolidayPay1 to 3 with their dates sit
            // mid-list, and pairs 4 to 10 come at the very end. Other-monies dates and
            // EI-insurable wage-loss entries also follow the Comments and Language entries instead
            // of sitting beside their amounts. The returned order is exactly this sequence, so
            // moving or inserting a name shifts the position of every name after it.
            return new string[]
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
				"CertificationDate",
				"VacationPayStartDate",
				"VacationPayEndDate",
				"OtherMoniesPay1_StartDate",
				"OtherMoniesPay1_EndDate",
				"OtherMoniesPay2_StartDate",
				"OtherMoniesPay2_EndDate",
				"OtherMoniesPay3_StartDate",
				"OtherMoniesPay3_EndDate",
				"GroupWageLossIndemnityPayment__EI_Insurable",
				"GroupWageLossIndemnityPaymentStartDate__EI_Insurable",
				"GroupWageLossIndemnityPaymentCheckBox__EI_Insurable",
				"PaidSickLeavePaymentEndDate",
				"GroupWageLossIndemnityPaymentEndDate__Not_EI_Insurable",
				"GroupWageLossIndemnityPaymentEndDate__EI_Insurable",
				"Maternity_Parental_CompassionateCareLeavePaymentEndDate",
				"StatutoryHolidayPay4",
				"StatutoryHolidayPayDate4",
				"StatutoryHolidayPay5",
				"StatutoryHolidayPayDate5",
				"StatutoryHolidayPay6",
				"StatutoryHolidayPayDate6",
				"StatutoryHolidayPay7",
				"StatutoryHolidayPayDate7",
				"StatutoryHolidayPay8",
				"StatutoryHolidayPayDate8",
				"StatutoryHolidayPay9",
				"StatutoryHolidayPayDate9",
				"StatutoryHolidayPay10",
				"StatutoryHolidayPayDate10"
            };
        }
        #endregion
    }
}
