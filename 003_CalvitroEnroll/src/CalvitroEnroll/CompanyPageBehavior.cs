/*
 * Describes the taxpayer company page for BehaviorBase. Each page control, keyed by name, is
 * paired with an optional input formatter, an optional Validator check and the enrollment value
 * name it reads or writes. Each key is produced by nameof, so its text is the field's own
 * identifier and changes if the field is renamed.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Bratalin.Calvitro.Cloud.Website;

namespace CalvitroEnroll
{
    /// <summary>
    /// Adds no handlers or extra validation of its own; everything specific to this page is in the
    /// table built below.
    /// </summary>
    public class CompanyPageBehavior : BehaviorBase
    {
        private static readonly string companyNameTextBox = nameof(companyNameTextBox);
        private static readonly string address1TextBox = nameof(address1TextBox);
        private static readonly string address2TextBox = nameof(address2TextBox);
        private static readonly string cityTextBox = nameof(cityTextBox);
        private static readonly string stateComboBox = nameof(stateComboBox);
        private static readonly string zipTextBox = nameof(zipTextBox);
        private static readonly string contactNameTextBox = nameof(contactNameTextBox);
        private static readonly string phoneNumberTextBox = nameof(phoneNumberTextBox);
        private static readonly string emailTextBox = nameof(emailTextBox);
        private static readonly string einLabel = nameof(einLabel);
        private static readonly string makeAgencyPaymentsCheckBox = nameof(makeAgencyPaymentsCheckBox);

        /// <summary>
        /// Builds the table into an out parameter. The state combo and email box get no formatter.
        /// The EIN label and the agency-payments checkbox get neither a formatter nor a validator,
        /// so nothing on this page checks their values.
        /// </summary>
        protected override void SetUpControlInfos(out Dictionary<string, ControlInfo> controlInfos)
        {
            // A collection initializer calls Add, so two entries with the same key would throw
            // ArgumentException when the table is built.
            controlInfos = new Dictionary<string, ControlInfo>()
            {
                {
                    companyNameTextBox, new ControlInfo(HandleFormatCapitalize,
                        Validator.ValidateCompanyName, EnrollmentValueNames.TaxpayerCompanyName)
                },

                { address1TextBox, new ControlInfo(HandleFormatCapitalize,
                Validator.ValidateAddress1, EnrollmentValueNames.TaxpayerAddress1) },

                { address2TextBox, new ControlInfo(HandleFormatCapitalize,
                Validator.ValidateAddress2, EnrollmentValueNames.TaxpayerAddress2) },

                { cityTextBox, new ControlInfo(HandleFormatCapitalize,
                Validator.ValidateCity, EnrollmentValueNames.TaxpayerCity) },

                { stateComboBox,
                    new ControlInfo(null, Validator.ValidateState, EnrollmentValueNames.TaxpayerState)
                },

                { zipTextBox, new ControlInfo(HandleFormatZip,
                Validator.ValidateZip, EnrollmentValueNames.TaxpayerZip) },

                { contactNameTextBox, new ControlInfo(HandleFormatCapitalize,
                Validator.ValidateContactName, EnrollmentValueNames.TaxpayerContactName) },

                { phoneNumberTextBox, new ControlInfo(HandleFormatPhoneNumber,
                Validator.ValidatePhone, EnrollmentValueNames.TaxpayerPhone) },

                {
                    emailTextBox, new ControlInfo(null, Validator.ValidateEmail,
                        EnrollmentValueNames.TaxpayerEmail)
                },

                { einLabel, new ControlInfo(null, null, EnrollmentValueNames.TaxpayerEin) },
                { makeAgencyPaymentsCheckBox, new ControlInfo(null, null, EnrollmentValueNames.MakeAgencyPaymentsFlag) }
            };
        }
    }
}
