/*
 * Adds string and enum extension methods used when building SQL text and parsing user input:
 * hashing, culture-aware date parsing, flexible boolean parsing, quote and bracket escaping, and
 * mapping enums to the words or codes SQL statements use. Each method is static and stands alone,
 * and none keeps state between calls. The date parser does read the current culture and today's
 * year.
 */
using Microsoft.Win32;
using System;
using System.Security.Cryptography;
using System.Text;

namespace NorveTor.SQL
{
    public static class ExtensionMethods
    {
        // extension methods allow: someString.StringHash();
        //extends the "string" class

        public static string StringHash(this string s)
        {
            using (var sha = new SHA256Cng())
            {
                // Encoding.Unicode yields the UTF-16 little-endian bytes of s, so the same text
                // always hashes to the same 32 bytes. A null s throws from GetBytes.
                byte[] x = sha.ComputeHash(Encoding.Unicode.GetBytes(s));
                // BitConverter renders the bytes as pairs such as "AB-0F-..."; removing the dashes
                // leaves 64 uppercase hex digits.
                return BitConverter.ToString(x).Replace("-", String.Empty).ToUpper();
            }
        }

        /// <summary>
        /// Tries every format in one list against the current culture. If that fails, it retries
        /// with the current year appended in three styles, for input typed without a year. Each
        /// success also needs a year of 1753 or later, the lowest year the SQL Server datetime type
        /// holds. A null input throws at EndsWith. On a false result, output holds whatever the
        /// last TryParseExact wrote, which may be a parsed date from before 1753.
        /// </summary>
        public static bool TryParse(this string input, out DateTime output)
        {

            // Fix trailing backslash in the user input, which was apparentlty causing the date to print as 1753
            if (input.EndsWith("\\") || input.EndsWith("-"))
            {
                // Only one trailing character is removed, so input ending in two backslashes still
                // keeps one.
                input = input.Substring(0, input.Length - 1);
            }

            // By convention, cultures have mm/dd/yyyy or dd/mm/yyyy, we'll try to figure out which order based off this pattern.
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            char firstChar;
            char secondChar;

            // Month-first or day-first order comes from where M and d sit in MonthDayPattern,
            // compared without case. A pattern such as "MMMM d" puts M first and gives formats
            // like M-d-yy; "d MMMM" gives d-M-yy instead.
            if (culture.DateTimeFormat.MonthDayPattern.IndexOf("M", StringComparison.CurrentCultureIgnoreCase) <
                culture.DateTimeFormat.MonthDayPattern.IndexOf("d", StringComparison.CurrentCultureIgnoreCase))
            {
                firstChar = 'M';
                secondChar = 'd';
            }
            else
            {
                firstChar = 'd';
                secondChar = 'M';
            }

            // The standard one-letter specifiers come first. Then come dash forms with one- or
            // two-digit month and day and two- or four-digit years, plus one slash form with a
            // two-digit year. The input is accepted if it matches any one of them.
            var formats = new string[]
            {
                "R", "r",
                "D", "d",
                "F", "f",
                "G", "g",
                "M", "m",
                "O", "o",
                "s",
                "T",
                "Y", "y",
                "U", "u",
                String.Format("{0}-{1}-yy", firstChar, secondChar),
                String.Format("{0}{0}-{1}{1}-yy", firstChar, secondChar),
                String.Format("{0}-{1}{1}-yy", firstChar, secondChar),
                String.Format("{0}{0}-{1}-yy", firstChar, secondChar),
                String.Format("{0}-{1}-yyyy", firstChar, secondChar),
                String.Format("{0}{0}-{1}{1}-yyyy", firstChar, secondChar),
                String.Format("{0}-{1}{1}-yyyy", firstChar, secondChar),
                String.Format("{0}{0}-{1}-yyyy", firstChar, secondChar),
                String.Format("{0}/{1}/yy", firstChar, secondChar),
            };

            if (DateTime.TryParseExact(input, formats, culture, System.Globalization.DateTimeStyles.None, out output) && output.Year >= 1753)
            {
                return true;
            }
            
            // The three retries append ", ", "/" and "-" plus the current year, in that order, so
            // the four-digit-year formats can match a bare month and day. For example, 3-14
            // becomes 3-14- followed by the year and matches M-dd-yyyy in a month-first culture.
            if (DateTime.TryParseExact(input + ", " + DateTime.Today.Year.ToString(), formats, culture, System.Globalization.DateTimeStyles.None, out output) && output.Year >= 1753)
            {
                output = output.AddYears(1753 - output.Year);
                return true;
            }
            
            if (DateTime.TryParseExact(input + "/" + DateTime.Today.Year.ToString(), formats, culture, System.Globalization.DateTimeStyles.None, out output) && output.Year >= 1753)
            {
                output = output.AddYears(1753 - output.Year);
                return true;
            }
            
            if (DateTime.TryParseExact(input + "-" + DateTime.Today.Year.ToString(), formats, culture, System.Globalization.DateTimeStyles.None, out output) && output.Year >= 1753)
            {
                output = output.AddYears(1753 - output.Year);
                return true;
            }

            return false;
        }

        public static bool TryParse(this string input, out bool output)
        {
            // Null or empty input is answered before ToUpper, giving false with output set to
            // false.
            if (String.IsNullOrEmpty(input))
            {
                output = false;
                return false;
            }

            // Upper-casing lets "t" and "f" match as well. Anything outside the four cases falls
            // through to Boolean.TryParse, which accepts "true" or "false" in any case.
            switch (input.ToUpper(System.Globalization.CultureInfo.CurrentCulture))
            {
                case "0":   // Converts an integer bool equivalent to bool, casted as a string.
                case "F":   // Converts a character-casted bool equivalent to bool.
                    output = false;
                    return true;

                case "1":   // Converts an integer bool equivalent to bool, casted as a string.
                case "T":   // Converts a character-casted bool equivalent to bool.
                    output = true;
                    return true;
            }

            return Boolean.TryParse(input, out output);
        }

        public static string EscapeQuotes(this string statement)
        {
            // Doubles each single quote so the text can sit inside a SQL string literal: it's
            // becomes it''s.
            return statement.Replace("\'", "\'\'");
        }

        public static string EscapeBrackets(this string statement)
        {
            // Doubles each closing bracket, the escape for ] inside a bracketed SQL identifier:
            // a]b becomes a]]b.
            return statement.Replace("]", "]]");
        }

        public static string FindValidEscapeCharacter(this string s)
        {
            // Scans characters upward from code 166 and returns the first one that does not occur
            // in s, for use as an escape character. For a string of plain ASCII letters, that is
            // the character with code 166.
            for (int i = 166; i < Int32.MaxValue; ++i)
            { 
                string tmp = ((char)i).ToString();
                if (!s.Contains(tmp)) return tmp;
            }
            throw new ArgumentException("Cannot determine a valid escape character for the input string.", "s");
        }

        public static string Bracketed(this string statement)
        {
            // Escapes closing brackets, then wraps the result, so a]b becomes [a]]b]. The
            // invariant culture keeps the formatting independent of the current culture.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}]", statement.Replace("]", "]]"));
        }

        public static System.Data.SqlClient.SqlConnectionStringBuilder Clone(this System.Data.SqlClient.SqlConnectionStringBuilder other)
        {
            // Builds a new builder from the ConnectionString text, so later changes to the copy do
            // not alter other.
            return new System.Data.SqlClient.SqlConnectionStringBuilder(other.ConnectionString);
        }

        public static string SQLString(this Database.RecoveryMode mode)
        {
            // Any value outside the three named modes, such as an integer cast to the enum,
            // reaches the default and throws.
            switch (mode)
            {
                case Database.RecoveryMode.Full:
                    return "Full";

                case Database.RecoveryMode.BulkLogged:
                    // Returns "BULK_LOGGED" for BulkLogged, not the enum name: the word
                    // ALTER DATABASE ... SET RECOVERY takes.
                    return "BULK_LOGGED";

                case Database.RecoveryMode.Simple:
                    return "Simple";

                default:
                    throw new NotImplementedException("Unknown SQL Recovery Mode.");
            }
        }

        public static string SQLString(this Server.Protocol protocol)
        {
            // Maps each listed protocol to a short lowercase transport code. Any unlisted value
            // throws NotImplementedException.
            switch (protocol)
            {
                case Server.Protocol.TCP:
                    return "tcp";

                case Server.Protocol.NamedPipes:
                    return "np";

                case Server.Protocol.Multiprotocol:
                    return "rpc";

                case Server.Protocol.SharedMemory:
                    return "lpc";

                case Server.Protocol.NWlinkIPXSPX:
                    return "spx";

                case Server.Protocol.BanyanVINES:
                    return "vines";

                case Server.Protocol.AppleTalk:
                    return "adsp";

                default:
                    throw new NotImplementedException("Unknown SQL transport protocol.");
            }
        }

        public static string SQLString(this Server.SystemDatabase database)
        {
            // Returns the lowercase name of each system database; unlisted values throw.
            switch (database)
            {
                case Server.SystemDatabase.Master:
                    return "master";

                case Server.SystemDatabase.Model:
                    return "model";

                case Server.SystemDatabase.TempDB:
                    return "tempdb";

                case Server.SystemDatabase.MSDB:
                    return "msdb";

                default:
                    throw new NotImplementedException("Unknown system database.");
            }
        }

        public static string SQLString(this Server.Language language)
        {
            // Uses the enum member name with spaces in place of underscores, so a member named A_B
            // yields "A B".
            return language.ToString().Replace("_", " ");
        }
    }
}
