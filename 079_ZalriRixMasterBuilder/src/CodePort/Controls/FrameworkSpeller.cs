/*
 * Finds misspelled words in a string by loading it into a WPF TextBox with spell checking turned
 * on, then stepping through the errors that box reports. Each error becomes a SpellingOccurrence
 * holding its start index, the flagged text and its suggestions. After the first failure of one of
 * the caught kinds, a static flag makes every later call return an empty list without trying
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Spell checking through the speller of the framework's WPF text box. Where WPF or its speller is
    /// not available (for example under Mono), the check finds nothing.
    /// </summary>
    internal static class FrameworkSpeller
    {
        /// <summary>
        /// Shared by every caller in the process; it is set on failure and never cleared.
        /// </summary>
        private static bool _unavailable;

        public static List<SpellingOccurrence> Check(string text)
        {
            List<SpellingOccurrence> found = new List<SpellingOccurrence>();
            // Null or empty text gives an empty list.
            if (_unavailable || string.IsNullOrEmpty(text)) return found;
            try
            {
                CheckWithWpf(text, found);
            }
            catch (Exception ex) when (ex is FileNotFoundException || ex is TypeLoadException || ex is MissingMethodException
                || ex is NotSupportedException || ex is NotImplementedException || ex is InvalidOperationException
                || ex is TypeInitializationException)
            {
                _unavailable = true;
                // Partial results are dropped, so a failed check reports nothing at all.
                found.Clear();
            }
            return found;
        }

        // Kept apart so that a missing WPF assembly fails this call only.
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CheckWithWpf(string text, List<SpellingOccurrence> found)
        {
            System.Windows.Controls.TextBox box = new System.Windows.Controls.TextBox();
            box.SpellCheck.IsEnabled = true;
            box.Text = text;
            int index = box.GetNextSpellingErrorCharacterIndex(0, System.Windows.Documents.LogicalDirection.Forward);
            // The loop ends when the box reports a negative index, meaning no further error, or an
            // index at or past the end of the text.
            while (index >= 0 && index < text.Length)
            {
                // The length is at least 1 so the search always moves forward; an error at 5
                // reported with length 0 resumes the search at 6.
                int length = Math.Max(1, box.GetSpellingErrorLength(index));
                System.Windows.Controls.SpellingError error = box.GetSpellingError(index);
                List<string> suggestions = new List<string>();
                if (error != null)
                {
                    foreach (string s in error.Suggestions) suggestions.Add(s);
                }
                // The substring length is clamped to the text that remains after the index.
                found.Add(new SpellingOccurrence(index, text.Substring(index, Math.Min(length, text.Length - index)), suggestions));
                index = box.GetNextSpellingErrorCharacterIndex(index + length, System.Windows.Documents.LogicalDirection.Forward);
            }
        }
    }
}
