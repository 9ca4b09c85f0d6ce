/*
 * Steps a text box through its flagged words. Each move asks the text box for its whole current
 * error list and takes the first entry at or past a search position, so changes, ignores and
 * dictionary additions made in between are reflected. Ignore moves past the word, Change moves
 * past the replacement, and Ignore All and a successful Add stay at the same index. When no error
 * is left at or after the position, the dialog closes itself with OK.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Spelling dialog for a spell-checking text box: walks through its flagged words one by one,
    /// offering to change, ignore, ignore all or add each to the custom dictionary.
    /// </summary>
    public class ModalSpellCheck : Form
    {
        private readonly TextBoxWithSpellCheck _textBox;
        private readonly TextBox _notInDictionary = new TextBox();
        private readonly TextBox _changeTo = new TextBox();
        private readonly ListBox _suggestions = new ListBox();
        private readonly Button _ignore = new Button();
        private readonly Button _ignoreAll = new Button();
        private readonly Button _change = new Button();
        private readonly Button _add = new Button();
        private readonly Button _close = new Button();
        /// <summary>
        /// The occurrence now on show; null once none is left.
        /// </summary>
        private SpellingOccurrence _current;
        /// <summary>
        /// Written only by NextError; holds the position the last search started from.
        /// </summary>
        private int _searchFrom;

        public ModalSpellCheck(TextBoxWithSpellCheck textBox)
        {
            _textBox = textBox;

            Text = "Spelling";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 250);

            Label notInLabel = new Label { Text = "Not in dictionary:", Location = new Point(10, 10), AutoSize = true };
            _notInDictionary.SetBounds(10, 28, 290, 20);
            _notInDictionary.ReadOnly = true;
            Label changeLabel = new Label { Text = "Change to:", Location = new Point(10, 56), AutoSize = true };
            _changeTo.SetBounds(10, 74, 290, 20);
            Label suggestionsLabel = new Label { Text = "Suggestions:", Location = new Point(10, 102), AutoSize = true };
            _suggestions.SetBounds(10, 120, 290, 120);
            _suggestions.SelectedIndexChanged += (s, e) =>
            {
                // Choosing a suggestion copies it into the Change to box, and ChangeWord uses that
                // text.
                if (_suggestions.SelectedItem != null) _changeTo.Text = _suggestions.SelectedItem.ToString();
            };
            // A double-click changes the word at once, using the suggestion the selection just
            // copied.
            _suggestions.DoubleClick += (s, e) => ChangeWord();

            // Ignore skips only this occurrence; a word at 10 with length 4 resumes the search at
            // 14.
            SetButton(_ignore, "&Ignore", 28, (s, e) => NextError(_current.Index + _current.Length));
            // The search resumes at the word's own index, so if the text box still flags the word,
            // that same word is shown again.
            SetButton(_ignoreAll, "I&gnore All", 60, (s, e) => { _textBox.IgnoreWord(_current.Word); NextError(_current.Index); });
            SetButton(_change, "&Change", 92, (s, e) => ChangeWord());
            SetButton(_add, "&Add", 124, (s, e) =>
            {
                // Only when the word is added does the search move on, from the same index;
                // otherwise the word is ignored and the dialog stays on it.
                if (_textBox.AddWordToDictionary(_current.Word)) NextError(_current.Index);
                else _textBox.IgnoreWord(_current.Word);
            });
            SetButton(_close, "Close", 210, (s, e) => Close());
            CancelButton = _close;

            Controls.AddRange(new Control[] { notInLabel, _notInDictionary, changeLabel, _changeTo, suggestionsLabel, _suggestions });
        }

        private void SetButton(Button button, string text, int top, EventHandler click)
        {
            button.Text = text;
            // All buttons share one column at x 315, each 95 by 25, placed at the given top.
            button.SetBounds(315, top, 95, 25);
            button.Click += click;
            Controls.Add(button);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The walk starts at the beginning of the text; if there is nothing to flag, the
            // dialog closes with OK while it loads.
            NextError(0);
        }

        /// <summary>Shows the first flagged word at or after the position; closes when none is left.</summary>
        private void NextError(int from)
        {
            _searchFrom = Math.Max(0, from);
            ReadOnlyCollection<SpellingOccurrence> errors = _textBox.FindSpellingErrors();
            // Takes the first entry, in the order the list is returned, whose index is at or past
            // the search position.
            _current = errors.FirstOrDefault(o => o.Index >= _searchFrom);
            if (_current == null)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            _notInDictionary.Text = _current.Word;
            _suggestions.Items.Clear();
            foreach (string s in _current.Suggestions) _suggestions.Items.Add(s);
            // The Change to box starts with the first suggestion, or with the word itself when
            // there are none, so an unedited Change then leaves the text as it was.
            _changeTo.Text = _current.Suggestions.Count > 0 ? _current.Suggestions[0] : _current.Word;
            if (_suggestions.Items.Count > 0) _suggestions.SelectedIndex = 0;
            // Selects the flagged word in the text box so it is visible while the user decides.
            _textBox.Select(_current.Index, _current.Length);
        }

        private void ChangeWord()
        {
            // Returns when no word is current, so a late double-click does nothing.
            if (_current == null) return;
            string replacement = _changeTo.Text;
            _textBox.ReplaceWord(_current, replacement);
            // The search resumes just after the replacement; a word at 10 replaced by a 5-letter
            // word resumes at 15, so the new text is not checked again.
            NextError(_current.Index + replacement.Length);
        }
    }
}
