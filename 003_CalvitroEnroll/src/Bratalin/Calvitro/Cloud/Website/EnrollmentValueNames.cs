/*
 * Names the keys of the enrollment values as string constants, so the input file, the wizard pages
 * and the validation all use the same spelling.
 */
namespace Bratalin.Calvitro.Cloud.Website
{
    /// <summary>
    /// The names the enrollment values go under, in the input file (KEY=VALUE) and in the
    /// enrollment.
    /// </summary>
    public static class EnrollmentValueNames
    {
        /// <summary>
        /// nameof makes each constant's value equal to its own identifier, so Username is the
        /// string "Username". Renaming a constant also renames the key, and input files that still
        /// use the old key then no longer match it.
        /// </summary>
        public const string Username = nameof(Username);
        public const string Password = nameof(Password);
        public const string MakeAgencyPaymentsFlag = nameof(MakeAgencyPaymentsFlag);

        /// <summary>
        /// The preparer and taxpayer sets hold the same fields under a "Preparer" or "Taxpayer"
        /// prefix. A field added to one set is normally mirrored in the other.
        /// </summary>
        public const string PreparerCompanyName = nameof(PreparerCompanyName);
        public const string PreparerAddress1 = nameof(PreparerAddress1);
        public const string PreparerAddress2 = nameof(PreparerAddress2);
        public const string PreparerCity = nameof(PreparerCity);
        public const string PreparerState = nameof(PreparerState);
        public const string PreparerZip = nameof(PreparerZip);
        public const string PreparerContactName = nameof(PreparerContactName);
        public const string PreparerPhone = nameof(PreparerPhone);
        public const string PreparerEmail = nameof(PreparerEmail);
        public const string PreparerEin = nameof(PreparerEin);

        public const string TaxpayerCompanyName = nameof(TaxpayerCompanyName);
        public const string TaxpayerAddress1 = nameof(TaxpayerAddress1);
        public const string TaxpayerAddress2 = nameof(TaxpayerAddress2);
        public const string TaxpayerCity = nameof(TaxpayerCity);
        public const string TaxpayerState = nameof(TaxpayerState);
        public const string TaxpayerZip = nameof(TaxpayerZip);
        public const string TaxpayerContactName = nameof(TaxpayerContactName);
        public const string TaxpayerPhone = nameof(TaxpayerPhone);
        public const string TaxpayerEmail = nameof(TaxpayerEmail);
        public const string TaxpayerEin = nameof(TaxpayerEin);
    }
}
