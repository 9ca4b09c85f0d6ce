/*
 * Exposes MBString's static helpers as extension methods, each forwarding its arguments unchanged
 * to the MBString method of the same name and returning that result. Nothing is computed here, so
 * behavior on null, empty or bad input is whatever MBString does. Overloads mirror MBString's one
 * for one, so a changed MBString signature needs the matching line changed here. System.Drawing is
 * imported only for the Font parameter of GetTextWidth.
 */
using System.Drawing;

namespace ZalriRix.StringUtilities
{
    /// <summary>
    ///   The MBString methods that callers also call on the value itself (text.Str_Num_Val()).
    ///   MBString keeps them as plain static methods, so that files with "using static MBString" call them by name.
    /// </summary>
    public static class MBStringExtensions
    {
        public static string[] ConvertToStringArray(this string row) => MBString.ConvertToStringArray(row);
        public static string[] ConvertToStringArray(this string row, string delim) => MBString.ConvertToStringArray(row, delim);
        public static int Str_Ins_Cnt(this string source, string search) => MBString.Str_Ins_Cnt(source, search);
        public static int Str_Ins_Col(this string ExtStr, string SchStr, string DlmStr) => MBString.Str_Ins_Col(ExtStr, SchStr, DlmStr);
        public static decimal Str_Num_Val(this string NumStr) => MBString.Str_Num_Val(NumStr);
        /// <summary>
        /// These three extend decimal rather than string, so they are called on an amount, as
        /// total.Str_Fmt_Cur().
        /// </summary>
        public static string Str_Fmt_Cur(this decimal CurVal) => MBString.Str_Fmt_Cur(CurVal);
        public static string Str_Fmt_Num(this decimal Nbr, int NumDec) => MBString.Str_Fmt_Num(Nbr, NumDec);
        public static string Str_Fmt_Num(this decimal Nbr) => MBString.Str_Fmt_Num(Nbr);
        public static string Str_Pad_Wrd(this string text, int length, bool isMixedCase) => MBString.Str_Pad_Wrd(text, length, isMixedCase);
        /// <summary>
        /// The shorter overloads call MBString's own shorter overloads rather than passing a value
        /// here, so any default stays defined in MBString alone.
        /// </summary>
        public static string Str_Pad_Wrd(this string text, int length) => MBString.Str_Pad_Wrd(text, length);
        public static string Str_Stp_Chr(this string text, string chars) => MBString.Str_Stp_Chr(text, chars);
        public static int GetTextWidth(this string text, Font font) => MBString.GetTextWidth(text, font);
        public static bool Str_Valid_Email(this string strEmail) => MBString.Str_Valid_Email(strEmail);
        public static string FormatPhoneWithOnlyNumbers(this string phoneNumber) => MBString.FormatPhoneWithOnlyNumbers(phoneNumber);
        public static string omEncryptEx(this string strUnencryptedString, bool killDecryptMsg) => MBString.omEncryptEx(strUnencryptedString, killDecryptMsg);
        public static string omEncryptEx(this string strUnencryptedString) => MBString.omEncryptEx(strUnencryptedString);
        public static string GetImportantNotes(this string notes, string existingNotes) => MBString.GetImportantNotes(notes, existingNotes);
    }
}
