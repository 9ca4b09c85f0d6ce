using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Note panel shown over a form: a caption ("Important Notes" for a record's important notes,
    /// "Alert" for a client alert), the note text, and a button that closes the panel.
    /// SetText shows the panel with the text, or hides it when there is no text.
    /// </summary>
    public class AlertNotes : UserControl
    {
        private readonly Label _caption = new Label();
        private readonly Button _close = new Button();
        private readonly TextBox _notes = new TextBox();
        private bool _isImportantNote = true;

        public AlertNotes()
        {
            BackColor = Color.LightYellow;

            _caption.Dock = DockStyle.Top;
            _caption.Height = 20;
            _caption.TextAlign = ContentAlignment.MiddleLeft;
            _caption.Padding = new Padding(4, 0, 24, 0);

            _close.Text = "X";
            _close.FlatStyle = FlatStyle.Flat;
            _close.FlatAppearance.BorderSize = 0;
            _close.Size = new Size(20, 20);
            _close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _close.TabStop = false;
            _close.Click += (s, e) => Visible = false;

            _notes.Dock = DockStyle.Fill;
            _notes.Multiline = true;
            _notes.ReadOnly = true;
            _notes.BorderStyle = BorderStyle.None;
            _notes.ScrollBars = ScrollBars.Vertical;
            _notes.BackColor = BackColor;

            Controls.Add(_notes);
            Controls.Add(_caption);
            Controls.Add(_close);
            _close.BringToFront();
            PlaceCloseButton();
            SetCaption();
            SetFonts();
            // Nothing to show until SetText is given notes.
            Visible = false;
        }

        /// <summary>True for a record's important notes, false for a client alert.</summary>
        public bool IsImportantNote
        {
            get { return _isImportantNote; }
            set
            {
                _isImportantNote = value;
                SetCaption();
            }
        }

        private void SetCaption()
        {
            _caption.Text = _isImportantNote ? "Important Notes" : "Alert";
        }

        /// <summary>The caption in the bold form of the control's font, the notes in the font itself.</summary>
        public void SetFonts()
        {
            _caption.Font = new Font(Font, FontStyle.Bold);
            _notes.Font = Font;
        }

        /// <summary>Shows the notes ("|" separates lines); empty notes hide the panel.</summary>
        public void SetText(string notes)
        {
            string text = (notes ?? string.Empty).Replace("\r\n", "|").Replace("|", Environment.NewLine).TrimEnd();
            _notes.Text = text;
            _notes.SelectionStart = 0;
            _notes.SelectionLength = 0;
            Visible = text.Length > 0;
            if (Visible)
            {
                BringToFront();
            }
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            SetFonts();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            PlaceCloseButton();
        }

        private void PlaceCloseButton()
        {
            _close.Location = new Point(Math.Max(0, ClientSize.Width - _close.Width), 0);
        }
    }
}
