/*
 * Checks single enrollment values by length, required presence, state code and email shape. Every
 * failure throws a plain Exception whose message is meant to be shown to the user as it is.
 * Required and MaxLength hold the shared rules: Required rejects null or empty and then applies
 * MaxLength, while MaxLength alone lets null and empty pass, which makes a field optional. Zip and
 * phone only check for emptiness, because digit counting is left to the formatter that runs before
 * them.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Bratalin.Calvitro.Cloud.Website
{
    /// <summary>
    /// Checks of the enrollment values, on the values as EnrollmentDataFormatter leaves them. Each
    /// throws with the message to show when the value is wrong.
    /// </summary>
    public static class Validator
    {
        /// <summary>
        /// These 50 states plus DC, in alphabetical order, are also the items of the wizard's state
        /// drop-down, so any state a user picks there passes ValidateState.
        /// </summary>
        public static readonly string[] States =
        {
            "AK", "AL", "AR", "AZ", "CA", "CO", "CT", "DC", "DE", "FL", "GA", "HI", "IA", "ID", "IL", "IN", "KS", "KY", "LA",
            "MA", "MD", "ME", "MI", "MN", "MO", "MS", "MT", "NC", "ND", "NE", "NH", "NJ", "NM", "NV", "NY", "OH", "OK", "OR",
            "PA", "RI", "SC", "SD", "TN", "TX", "UT", "VA", "VT", "WA", "WI", "WV", "WY"
        };

        public static void ValidateCompanyName(string value) { Required(value, "Company name", 50); }
        public static void ValidateAddress1(string value) { Required(value, "Address", 50); }
        public static void ValidateAddress2(string value) { MaxLength(value, "Address line 2", 50); }
        public static void ValidateCity(string value) { Required(value, "City", 30); }
        public static void ValidateContactName(string value) { Required(value, "Contact name", 50); }

        public static void ValidateState(string value)
        {
            // Contains compares strings exactly, so "ca", " CA" or null all fail, and only the
            // upper-case two-letter codes in States pass.
            if (!States.Contains(value)) throw new Exception("State must be selected.");
        }

        /// <summary>
        /// The formatter leaves a zip that isn't 5 or 9 digits empty.
        /// </summary>
        public static void ValidateZip(string value)
        {
            if (string.IsNullOrEmpty(value)) throw new Exception("Zip code must have 5 or 9 digits.");
        }

        /// <summary>
        /// The formatter leaves a phone number that isn't 10 digits empty.
        /// </summary>
        public static void ValidatePhone(string value)
        {
            if (string.IsNullOrEmpty(value)) throw new Exception("Phone number must have 10 digits, area code first.");
        }

        public static void ValidateEmail(string value)
        {
            Required(value, "Email address", 100);
            if (!Regex.IsMatch(value, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) throw new Exception("Email address is not valid.");
        }

        public static void ValidatePassword(string value)
        {
            Required(value, "Password", 50);
            // Required has already rejected null and anything longer than 50 characters, so a
            // password that passes is 8 to 50 characters long.
            if (value.Length < 8) throw new Exception("Password must be at least eight characters");
        }

        /// <summary>
        /// A null or empty value fails with "&lt;name&gt; must be set." before the length is
        /// checked. A value that is set then goes through the same limit as an optional field.
        /// </summary>
        private static void Required(string value, string name, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) throw new Exception(name + " must be set.");
            MaxLength(value, name, maxLength);
        }

        private static void MaxLength(string value, string name, int maxLength)
        {
            if (value != null && value.Length > maxLength) throw new Exception(name + " must be at most " + maxLength + " characters.");
        }
    }
}
