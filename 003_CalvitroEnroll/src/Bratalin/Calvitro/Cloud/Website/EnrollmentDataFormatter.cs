/*
 * Normalizes raw text from enrollment form fields by trimming, upper-casing, and stripping dashes
 * or quotes. Phone and ZIP entries are reduced to their digits and rebuilt into fixed US layouts,
 * or an empty string when the digit count doesn't fit.
 */
namespace Bratalin.Calvitro.Cloud.Website
{
    /// <summary>
    /// Formatting routines for handling text inputs from UI.
    /// </summary>
    public class EnrollmentDataFormatter
    {
        public string HandleFormatCapitalize(string text)
        {
            return text.Trim().ToUpper();
        }

        public string HandleFormatEin(string text)
        {
            // Only dashes are removed, so spaces or other separators inside the number remain.
            return text.Trim().Replace("-", "");
        }


        /// <summary>
        /// Assumes US entry, with area code.
        /// </summary>
        public string HandleFormatPhoneNumber(string text)
        {
            string value = text.Trim();

            if (string.IsNullOrEmpty(value))
            {
                return "";
            }

            string digits = "";

            foreach (char c in value.ToCharArray())
            {
                if (char.IsDigit(c))
                {
                    digits += c.ToString();
                }
            }

            // Only exactly ten digits are formatted, e.g. "555.123.4567" gives "(555) 123-4567". A
            // leading country code 1 makes eleven digits and yields an empty string.
            if (digits.Length == 10)
            {
                return
                    string.Format("({0}) {1}-{2}",
                        digits.Substring(0, 3),
                        digits.Substring(3, 3),
                        digits.Substring(6));
            }
            else
            {
                return "";
            }
        }


        public string HandleFormatZip(string text)
        {
            string value = text.Trim();

            if (string.IsNullOrEmpty(value))
            {
                return "";
            }

            string digits = "";

            foreach (char c in value.ToCharArray())
            {
                if (char.IsDigit(c))
                {
                    digits += c.ToString();
                }
            }

            // Five digits pass through unchanged and nine become ZIP+4, e.g. "123456789" gives
            // "12345-6789". Any other count returns an empty string.
            if (digits.Length == 5)
            {
                return digits;
            }
            else if (digits.Length == 9)
            {
                return
                    string.Format("{0}-{1}",
                        digits.Substring(0, 5),
                        digits.Substring(5));
            }
            else
            {
                return "";
            }
        }

        public string SanitizeString(string text)
        {
            // Quotes are removed before trimming, so " 'a' " becomes "a" rather than keeping the
            // spaces.
            return text.Replace("'", "").Replace("\"", "").Trim();
        }
    }
}
