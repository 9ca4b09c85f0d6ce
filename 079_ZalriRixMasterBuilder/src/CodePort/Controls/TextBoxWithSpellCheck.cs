/*
 * Flags misspelled words in a WinForms text box and lets the user fix them. FindSpellingErrors
 * takes the speller's findings, drops words found in the custom dictionary files or ignored in
 * this box, and caches the list against the exact text. Text changes, new dictionaries and ignored
 * words clear that cache. After each native paint the cached list is drawn as zigzag underlines.
 * The context menu's Popup adds suggestions for the word at the caret, and leaving the box can
 * open ModalSpellCheck on it. Replacing, ignoring or adding a word all lead back through the same
 * cache, so the marks and the menu stay in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// A word the spell check flagged: where it stands in the text and what it could be replaced with.
    /// </summary>
    public class SpellingOccurrence
    {
        public SpellingOccurrence(int index, string word, IList<string> suggestions)
        {
            Index = index;
            Word = word;
            // A null suggestion list becomes an empty one, so Suggestions is never null and the
            // menu can simply test Count.
            Suggestions = new ReadOnlyCollection<string>(suggestions ?? new List<string>());
        }

        public int Index { get; private set; }
        /// <summary>
        /// Length is taken from the word itself, so Index + Length is the first character after the
        /// flagged span.
        /// </summary>
        public int Length { get { return Word.Length; } }
        public string Word { get; private set; }
        public ReadOnlyCollection<string> Suggestions { get; private set; }
    }

    /// <summary>
    /// Text box with spell checking. Words are checked with the framework's own speller (the one the
    /// WPF text box uses) together with the custom dictionaries (.lex word lists) added with
    /// AddCustomDictionary. Where that speller is not available, no word is flagged.
    /// InlineChecking underlines flagged words in UnderlineColor and offers suggestions on the context
    /// menu; ModalCheckOnLeave opens the spelling dialog when focus leaves a box with flagged words.
    /// </summary>
    public class TextBoxWithSpellCheck : TextBox
    {
        /// <summary>
        /// Native paint message: underlines are drawn only after the base control has finished
        /// painting its text.
        /// </summary>
        private const int WM_PAINT = 0x000F;

        private class CustomDictionary
        {
            public string Name;
            public string Path;
            public bool Writable;
        }

        /// <summary>
        /// Kept in insertion order; AddWordToDictionary writes to the first writable entry.
        /// </summary>
        private readonly List<CustomDictionary> _dictionaries = new List<CustomDictionary>();
        /// <summary>
        /// Ignoring a word ignores case, so ignoring "Foo" also stops "foo" from being flagged.
        /// </summary>
        private readonly HashSet<string> _ignoredWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<MenuItem> _suggestionItems = new List<MenuItem>();
        private ContextMenu _hookedMenu;
        private bool _inlineChecking;
        private Color _underlineColor = Color.Red;
        /// <summary>
        /// The last result, together with the exact text it was computed for; null forces a fresh
        /// check.
        /// </summary>
        private ReadOnlyCollection<SpellingOccurrence> _cachedErrors;
        private string _cachedText;

        public TextBoxWithSpellCheck()
        {
            // Rehooking whenever ContextMenu is replaced keeps the Popup handler on the current
            // menu only.
            ContextMenuChanged += (s, e) => HookContextMenu();
        }

        #region Properties

        [DefaultValue(false)]
        public bool InlineChecking
        {
            get { return _inlineChecking; }
            set
            {
                _inlineChecking = value;
                Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool ModalCheckOnLeave { get; set; }

        public Color UnderlineColor
        {
            get { return _underlineColor; }
            set
            {
                _underlineColor = value;
                // A colour change needs a repaint only while marks are being drawn.
                if (_inlineChecking) Invalidate();
            }
        }

        #endregion

        #region Dictionaries

        /// <summary>
        /// Adds a word list whose words always count as spelled right. A writable list receives the
        /// words added from the spelling dialog.
        /// </summary>
        public void AddCustomDictionary(string name, string path, bool writable)
        {
            // Names compare ignoring case, so adding "User" replaces an earlier "user" entry
            // instead of listing it twice. The new entry goes to the end of the list.
            _dictionaries.RemoveAll(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
            _dictionaries.Add(new CustomDictionary { Name = name, Path = path, Writable = writable });
            // Dropping the cache makes the next check read the word files again.
            _cachedErrors = null;
        }

        internal IEnumerable<string> CustomDictionaryPaths
        {
            get { return _dictionaries.Select(d => d.Path); }
        }

        private HashSet<string> CustomWords()
        {
            // The files are reread on every uncached check, so words appended since the last check
            // count at once. A missing or unreadable file adds nothing and does not fail the
            // check. Lines are trimmed, blank lines and lines starting with # are skipped, and
            // matching ignores case.
            HashSet<string> words = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (CustomDictionary d in _dictionaries)
            {
                try
                {
                    if (!File.Exists(d.Path)) continue;
                    foreach (string line in File.ReadAllLines(d.Path))
                    {
                        string w = line.Trim();
                        // .lex files may start with a "#LID nnnn" language line.
                        if (w.Length > 0 && !w.StartsWith("#")) words.Add(w);
                    }
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            return words;
        }

        /// <summary>Adds the word to the first writable custom dictionary.</summary>
        public bool AddWordToDictionary(string word)
        {
            CustomDictionary target = _dictionaries.FirstOrDefault(d => d.Writable);
            // Without a writable dictionary, or with a null or empty word, nothing is written and
            // false is returned.
            if (target == null || string.IsNullOrEmpty(word)) return false;
            try
            {
                string folder = Path.GetDirectoryName(target.Path);
                // The folder is created first because AppendAllText creates a missing file but not
                // a missing folder.
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder)) Directory.CreateDirectory(folder);
                // Each word goes on its own line, the one-word-per-line form that CustomWords
                // reads back.
                File.AppendAllText(target.Path, word + Environment.NewLine, Encoding.Unicode);
                // Clearing the cache and repainting removes the new word's underline straight
                // away.
                _cachedErrors = null;
                Invalidate();
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>Stops flagging the word in this box.</summary>
        public void IgnoreWord(string word)
        {
            // Kept in memory for this box only; nothing is saved.
            _ignoredWords.Add(word);
            _cachedErrors = null;
            Invalidate();
        }

        #endregion

        #region Checking

        /// <summary>The flagged words of the current text, in text order.</summary>
        public ReadOnlyCollection<SpellingOccurrence> FindSpellingErrors()
        {
            string text = Text;
            // Repeated calls on unchanged text, such as one on every paint, reuse the list without
            // rereading the files or calling the speller.
            if (_cachedErrors != null && _cachedText == text) return _cachedErrors;

            List<SpellingOccurrence> found = new List<SpellingOccurrence>();
            // Empty text skips the speller and caches an empty list.
            if (text.Length > 0)
            {
                HashSet<string> custom = CustomWords();
                foreach (SpellingOccurrence o in FrameworkSpeller.Check(text))
                {
                    // A word is dropped if it appears in either list, and both lists ignore case.
                    if (!custom.Contains(o.Word) && !_ignoredWords.Contains(o.Word)) found.Add(o);
                }
            }
            _cachedText = text;
            _cachedErrors = new ReadOnlyCollection<SpellingOccurrence>(found);
            return _cachedErrors;
        }

        public bool HasSpellingError()
        {
            return FindSpellingErrors().Count > 0;
        }

        /// <summary>Replaces one flagged word, keeping the rest of the text.</summary>
        public void ReplaceWord(SpellingOccurrence occurrence, string replacement)
        {
            string text = Text;
            // The occurrence must still fit the current text; if the span runs past the end or no
            // longer holds the same word, nothing changes. For example, "teh cat" with occurrence
            // (0, "teh") and replacement "the" becomes "the cat" with the caret at 3.
            if (occurrence.Index + occurrence.Length > text.Length || text.Substring(occurrence.Index, occurrence.Length) != occurrence.Word) return;
            Text = text.Substring(0, occurrence.Index) + replacement + text.Substring(occurrence.Index + occurrence.Length);
            SelectionStart = occurrence.Index + replacement.Length;
            SelectionLength = 0;
        }

        private SpellingOccurrence ErrorAt(int charIndex)
        {
            // The end bound is inclusive, so a caret just after the last letter (index 3 for "teh"
            // at 0) still counts as on the word. Where two spans touch, the earlier word wins.
            return FindSpellingErrors().FirstOrDefault(o => charIndex >= o.Index && charIndex <= o.Index + o.Length);
        }

        #endregion

        #region Inline marks, context menu and check on leave

        protected override void OnTextChanged(EventArgs e)
        {
            // Any text change forces the next check to run the speller again.
            _cachedErrors = null;
            base.OnTextChanged(e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Marks are drawn on top of each finished paint, but only when inline checking is on,
            // the box is visible and the text is not empty. They are redrawn on every paint
            // because the native paint erases them.
            if (m.Msg == WM_PAINT && _inlineChecking && Visible && TextLength > 0)
            {
                DrawUnderlines();
            }
        }

        private void DrawUnderlines()
        {
            ReadOnlyCollection<SpellingOccurrence> errors = FindSpellingErrors();
            if (errors.Count == 0) return;
            using (Graphics g = CreateGraphics())
            using (Pen pen = new Pen(_underlineColor))
            {
                int lineHeight = Font.Height;
                foreach (SpellingOccurrence o in errors)
                {
                    Point start = GetPositionFromCharIndex(o.Index);
                    // The end point is the word's last character, clamped so it never goes past
                    // the last character of the text.
                    Point end = GetPositionFromCharIndex(Math.Min(TextLength - 1, o.Index + o.Length - 1));
                    // A word that wraps across two lines gets no underline, since one zigzag can't
                    // span both lines.
                    if (end.Y != start.Y) continue;
                    // GetPositionFromCharIndex gives the left edge of the last character, so that
                    // character's measured width is added to reach the word's right edge.
                    int right = end.X + TextRenderer.MeasureText(g, Text.Substring(o.Index + o.Length - 1, 1), Font, Size.Empty, TextFormatFlags.NoPadding).Width;
                    // The line sits one pixel above the bottom of the font height, just under the
                    // glyphs.
                    int y = start.Y + lineHeight - 1;
                    // A zigzag line under the word.
                    List<Point> points = new List<Point>();
                    // Points every 2 pixels switch between y and y−1: offsets 0, 2, 4, 6 give y,
                    // y−1, y, y−1, which draws the zigzag.
                    for (int x = start.X; x <= right; x += 2) points.Add(new Point(x, ((x - start.X) / 2) % 2 == 0 ? y : y - 1));
                    // DrawLines needs at least two points, which a very narrow word may not give.
                    if (points.Count > 1) g.DrawLines(pen, points.ToArray());
                }
            }
        }

        private void HookContextMenu()
        {
            // Unsubscribing from the old menu first keeps a replaced menu from still adding
            // suggestions.
            if (_hookedMenu != null) _hookedMenu.Popup -= ContextMenu_Popup;
            _hookedMenu = ContextMenu;
            if (_hookedMenu != null) _hookedMenu.Popup += ContextMenu_Popup;
        }

        /// <summary>With inline checking on, the menu gains the suggestions for the flagged word at the caret.</summary>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu menu = (ContextMenu)sender;
            // Items added on the previous popup are removed first, so suggestions never pile up
            // across openings.
            foreach (MenuItem item in _suggestionItems) menu.MenuItems.Remove(item);
            _suggestionItems.Clear();
            if (!_inlineChecking) return;
            // The word at the caret, not the word under the mouse, decides what the menu offers.
            SpellingOccurrence error = ErrorAt(SelectionStart);
            if (error == null) return;

            _suggestionItems.Add(new MenuItem("-"));
            if (error.Suggestions.Count == 0)
            {
                _suggestionItems.Add(new MenuItem("(no spelling suggestions)") { Enabled = false });
            }
            // At most eight suggestions are listed.
            foreach (string suggestion in error.Suggestions.Take(8))
            {
                string replacement = suggestion;
                // The handler keeps the occurrence found at popup time; if the text changes before
                // the click, ReplaceWord's check turns the click into a no-op.
                _suggestionItems.Add(new MenuItem(replacement, (s, a) => ReplaceWord(error, replacement)));
            }
            _suggestionItems.Add(new MenuItem("Ignore All", (s, a) => IgnoreWord(error.Word)));
            // "Add to Dictionary" is offered only when AddWordToDictionary has a writable list to
            // write to.
            if (_dictionaries.Any(d => d.Writable))
            {
                _suggestionItems.Add(new MenuItem("Add to Dictionary", (s, a) => AddWordToDictionary(error.Word)));
            }
            menu.MenuItems.AddRange(_suggestionItems.ToArray());
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // The dialog opens only for an editable, enabled box that has at least one flagged
            // word. It is owned by the box's form and disposed once it closes.
            if (ModalCheckOnLeave && !ReadOnly && Enabled && HasSpellingError())
            {
                using (ModalSpellCheck dialog = new ModalSpellCheck(this))
                {
                    dialog.ShowDialog(FindForm());
                }
            }
        }

        #endregion
    }
}
