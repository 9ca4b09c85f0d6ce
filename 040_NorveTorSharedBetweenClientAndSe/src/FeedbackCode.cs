/*
 * Maps numbered API feedback codes to message texts held in the Server resource class, and
 * converts between codes and their "NNNN: text" string form. At type load, Server's non-public
 * static string properties named with an underscore, four digits and an underscore fill a
 * number-to-name table. FromNumber uses it to fetch resource text, while GetCodesFromString and
 * GetCodesFromException parse text, response bodies or exception messages back into codes, keeping
 * only numbers in the table. The named static properties each call FromNumber anew.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using NorveTor.SharedBetweenClientAndServer_v1.Resources;

namespace NorveTor.SharedBetweenClientAndServer_v1
{
    /// <summary>
    /// A numbered message the web API gives back, with its text from the Server resources. The
    /// indexer fills in the text's values; as a string it reads "NNNN: text", and the numbers are
    /// read back from such strings, so a client can tell what went wrong.
    /// </summary>
    public class FeedbackCode
    {
        /// <summary>
        /// The number is characters 1 to 4 of the property name and the name is everything after
        /// the second underscore, so a property _1234_Abc maps 1234 to "Abc"; two properties
        /// sharing a number make ToDictionary throw while the type is initialised.
        /// </summary>
        private static readonly Dictionary<int, string> names = typeof(Server)
            .GetProperties(BindingFlags.Static | BindingFlags.NonPublic)
            .Where(p => p.PropertyType == typeof(string) && Regex.IsMatch(p.Name, @"^_\d{4}_"))
            .ToDictionary(p => int.Parse(p.Name.Substring(1, 4)), p => p.Name.Substring(6));

        /// <summary>
        /// With Multiline, ^ and $ work per line, and \r? drops a trailing carriage return: "1002:
        /// Duplicate\r\n" gives "1002" and "Duplicate". The space after the colon is optional and
        /// the number must be exactly four digits at the line start.
        /// </summary>
        private static readonly Regex codeLine = new Regex(@"^(\d{4}): ?(.*?)\r?$", RegexOptions.Multiline);

        public int Number { get; }
        public string Name { get; }
        public string Message { get; }

        public FeedbackCode(int number, string name, string message)
        {
            Number = number;
            Name = name;
            Message = message;
        }

        /// <summary>The same code with the values put into its text.</summary>
        public FeedbackCode this[params object[] values] => new FeedbackCode(Number, Name, string.Format(CultureInfo.CurrentCulture, Message, values));

        /// <summary>
        /// Numbers are padded to four digits, so 403 prints as "0403: ...", the shape codeLine
        /// reads back.
        /// </summary>
        public override string ToString() => $"{Number:0000}: {Message}";

        /// <summary>
        /// A null code converts to a null string.
        /// </summary>
        public static implicit operator string(FeedbackCode code) => code?.ToString();

        /// <summary>The code of that number with its unfilled text, or null when there is none.</summary>
        public static FeedbackCode FromNumber(int number)
        {
            if (!names.TryGetValue(number, out string name)) return null;
            // The resource key joins the padded number and the name with a hyphen, e.g. 403 and
            // "Abc" give "0403-Abc", looked up in Server.Culture.
            return new FeedbackCode(number, name, Server.ResourceManager.GetString($"{number:0000}-{name}", Server.Culture));
        }

        /// <summary>Each known code written as "NNNN: text" at the start of a line.</summary>
        public static IEnumerable<FeedbackCode> GetCodesFromString(string text)
        {
            // Null or empty text yields no codes; lines with unknown numbers are skipped, and the
            // text kept is the one written in the line, not the resource text.
            if (string.IsNullOrEmpty(text)) yield break;
            foreach (Match m in codeLine.Matches(text))
            {
                int number = int.Parse(m.Groups[1].Value);
                if (names.TryGetValue(number, out string name))
                    yield return new FeedbackCode(number, name, m.Groups[2].Value);
            }
        }

        /// <summary>
        /// The codes an exception carries: those in a web response's body, else its HTTP status, else
        /// the web failure status; those in the message of any other exception; inner ones too.
        /// </summary>
        public static IEnumerable<FeedbackCode> GetCodesFromException(Exception exception)
        {
            var codes = new List<FeedbackCode>();
            // Walks the InnerException chain, adding codes from every level in order, duplicates
            // included.
            for (Exception x = exception; x != null; x = x.InnerException)
            {
                // Each inner exception of an AggregateException is searched in full and the walk
                // then stops, since its InnerException is one of them.
                if (x is AggregateException aggregate)
                {
                    foreach (Exception inner in aggregate.InnerExceptions)
                        codes.AddRange(GetCodesFromException(inner));
                    break;
                }

                if (x is WebException web)
                {
                    if (web.Response is HttpWebResponse response)
                    {
                        string body;
                        // The whole response body is read; disposing the reader also closes the
                        // response stream.
                        using (var reader = new StreamReader(response.GetResponseStream()))
                            body = reader.ReadToEnd();
                        var fromBody = GetCodesFromString(body).ToList();
                        // Codes found in the body win; otherwise the HTTP status number is looked
                        // up as a code, with HttpError (900) as the fallback.
                        codes.AddRange(fromBody.Count > 0 ? fromBody : new[] { FromNumber((int)response.StatusCode) ?? HttpError });
                    }
                    else
                    {
                        // Without an HTTP response the WebExceptionStatus value is used as the
                        // number, falling back to the one for UnknownError.
                        codes.Add(FromNumber((int)web.Status) ?? FromNumber((int)WebExceptionStatus.UnknownError));
                    }
                }
                else
                {
                    // For any other exception only Message is parsed, one code per matching line.
                    codes.AddRange(GetCodesFromString(x.Message));
                }
            }
            return codes;
        }

        /// <summary>
        /// Each property calls FromNumber afresh, returning a new object each time, or null when
        /// the resources hold no such number.
        /// </summary>
        public static FeedbackCode Forbidden => FromNumber(403);
        public static FeedbackCode HttpError => FromNumber(900);
        public static FeedbackCode InvitationDeclined => FromNumber(990);
        public static FeedbackCode AccountDisabled => FromNumber(991);
        public static FeedbackCode MissingProtocolVersion => FromNumber(998);
        public static FeedbackCode IncompatibleProtocolVersion => FromNumber(999);
        public static FeedbackCode CheckConstraintViolation => FromNumber(1000);
        public static FeedbackCode CheckConstraintViolationWithRule => FromNumber(1001);
        public static FeedbackCode DuplicatePrimaryKey => FromNumber(1002);
        public static FeedbackCode ForeignKeyViolation => FromNumber(1003);
        public static FeedbackCode InvalidUser => FromNumber(1004);
        public static FeedbackCode StringTooLong => FromNumber(1005);
        public static FeedbackCode StringTooLongWithLimit => FromNumber(1006);
        public static FeedbackCode StringTooLongWithLimitAndValue => FromNumber(1007);
        public static FeedbackCode ConnectionDenied => FromNumber(1008);
        public static FeedbackCode ZeroTake => FromNumber(1100);
        public static FeedbackCode InvalidTake => FromNumber(1101);
        public static FeedbackCode InvalidSkip => FromNumber(1102);
        public static FeedbackCode InvalidSortField => FromNumber(1103);
        public static FeedbackCode InvalidCompanyName => FromNumber(1104);
        public static FeedbackCode DatesNotInOrder => FromNumber(1200);
        public static FeedbackCode InvalidDate => FromNumber(1201);
        public static FeedbackCode InvalidGuid => FromNumber(1202);
        public static FeedbackCode InvalidId => FromNumber(1203);
        public static FeedbackCode InvalidNumericRange => FromNumber(1204);
        public static FeedbackCode MissingParameter => FromNumber(1205);
        public static FeedbackCode MutuallyExclusiveFields => FromNumber(1206);
        public static FeedbackCode InsertFailed => FromNumber(2000);
        public static FeedbackCode ItemNotFound => FromNumber(2001);
        public static FeedbackCode NoApiLicense => FromNumber(2002);
        public static FeedbackCode InvalidKey => FromNumber(2003);
        public static FeedbackCode NoKey => FromNumber(2004);
        public static FeedbackCode ForbiddenMissingToken => FromNumber(2006);
        public static FeedbackCode ForbiddenMissingUser => FromNumber(2007);
        public static FeedbackCode ForbiddenDatabaseConnectionError => FromNumber(2010);
        public static FeedbackCode ForbiddenTestAPI => FromNumber(2011);
        public static FeedbackCode MaintenanceInProgress => FromNumber(2012);
        public static FeedbackCode DatabaseMaintenanceInProgress => FromNumber(2013);
        public static FeedbackCode ForbiddenDatabaseDoesNotExist => FromNumber(2014);
        public static FeedbackCode InvalidPhaseId => FromNumber(4000);
        public static FeedbackCode JobRequiredForPhase => FromNumber(4001);
        public static FeedbackCode InvalidJob => FromNumber(4002);
        public static FeedbackCode InvalidJobPhaseCombination => FromNumber(4003);
        public static FeedbackCode InvalidCostCode => FromNumber(4005);
        public static FeedbackCode CostCodeRequiredForJobOrEquipment => FromNumber(4006);
        public static FeedbackCode InvalidEquipment => FromNumber(4007);
        public static FeedbackCode InvalidTotalHours => FromNumber(4008);
        public static FeedbackCode JobRequiredForEquipment => FromNumber(4009);
        public static FeedbackCode TimeCardNotOwnedByEmployee => FromNumber(4010);
        public static FeedbackCode InvalidTimeCardStatusForDelete => FromNumber(4011);
        public static FeedbackCode InvalidPayrollSetup => FromNumber(4012);
    }
}
