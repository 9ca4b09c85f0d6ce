/*
 * Wraps a WPF TextBox in an ElementHost and forwards its events and settings, so WinForms code can
 * use it like a text box. The Child setter is the one place a box is attached: it unhooks the old
 * box, copies its settings to the new one, then hooks the new one. All properties read and write
 * the current box, and they do nothing or return defaults when there is none. Text changes set
 * DataChanged, the change-history and security modes recolour the host and the box, and the
 * caption label sits to the left of the host and follows its moves and visibility.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using WpfControls = System.Windows.Controls;
using WpfInput = System.Windows.Input;
using WpfMedia = System.Windows.Media;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// A WPF text box (for its spell checking) hosted on a WinForms form. Its key, mouse and text
    /// events are passed back to the form with this control as the sender, and it carries the same
    /// data-field, change-history and security settings as VbxTextBox.
    /// </summary>
    public class WpfTextBox : ElementHost
    {
        /// <summary>
        /// Every pass-back event gets this host as sender, not the inner WPF box.
        /// </summary>
        public delegate void PassBackKeyDownDelegate(object sender, WpfInput.KeyEventArgs e);
        public delegate void PassBackKeyPressDelegate(object sender, WpfInput.KeyEventArgs e);
        public delegate void PassBackPreviewKeyDownDelegate(object sender, WpfInput.KeyEventArgs e);
        public delegate void PassBackPreviewMouseClickDelegate(object sender, WpfInput.MouseButtonEventArgs e);
        public delegate void PassBackTextChangedDelegate(object sender, EventArgs e);

        public event PassBackKeyDownDelegate PassBackKeyDownEvent;
        public event PassBackKeyPressDelegate PassBackKeyPressEvent;
        public event PassBackPreviewKeyDownDelegate PassBackPreviewKeyDownEvent;
        public event PassBackPreviewMouseClickDelegate PassBackPreviewMouseClickEvent;
        public event PassBackTextChangedDelegate PassBackTextChangedEvent;

        /// <summary>
        /// The current hosted box, or null when Child is not a WPF TextBox; every property checks
        /// it.
        /// </summary>
        private WpfControls.TextBox _box;
        /// <summary>
        /// Created by the first UpdateDynamicLabel call and placed on the host's parent.
        /// </summary>
        private Label _dynamicLabel;
        private bool _hasChangeHistory;
        private bool _hasSecurity;

        public WpfTextBox()
        {
            // Goes through the Child setter below, so the first box is hooked as well.
            Child = new WpfControls.TextBox();
        }

        /// <summary>The hosted WPF text box; a new one takes over the settings of the one before.</summary>
        public new System.Windows.UIElement Child
        {
            get { return base.Child; }
            set
            {
                WpfControls.TextBox old = _box;
                // Unhooking first keeps a replaced box from still raising events through this
                // host.
                if (old != null) Unhook(old);
                base.Child = value;
                _box = value as WpfControls.TextBox;
                if (_box == null) return;
                // Settings are copied only from a different earlier box. Setting the same box
                // again just unhooks and rehooks it, leaving one subscription.
                if (old != null && !ReferenceEquals(old, _box))
                {
                    // The new box is not hooked yet, so copying the text does not set DataChanged
                    // or raise PassBackTextChangedEvent.
                    _box.Text = old.Text;
                    _box.AcceptsReturn = old.AcceptsReturn;
                    _box.TextWrapping = old.TextWrapping;
                    _box.IsReadOnly = old.IsReadOnly;
                    _box.FontSize = old.FontSize;
                    _box.VerticalScrollBarVisibility = old.VerticalScrollBarVisibility;
                    _box.SpellCheck.IsEnabled = old.SpellCheck.IsEnabled;
                    _box.Background = old.Background;
                    _box.Foreground = old.Foreground;
                }
                Hook(_box);
            }
        }

        private void Hook(WpfControls.TextBox box)
        {
            box.KeyDown += Box_KeyDown;
            box.PreviewKeyDown += Box_PreviewKeyDown;
            box.PreviewMouseDown += Box_PreviewMouseDown;
            box.TextChanged += Box_TextChanged;
        }

        private void Unhook(WpfControls.TextBox box)
        {
            box.KeyDown -= Box_KeyDown;
            box.PreviewKeyDown -= Box_PreviewKeyDown;
            box.PreviewMouseDown -= Box_PreviewMouseDown;
            box.TextChanged -= Box_TextChanged;
        }

        private void Box_KeyDown(object sender, WpfInput.KeyEventArgs e)
        {
            PassBackKeyDownEvent?.Invoke(this, e);
            // KeyPress is raised only when no KeyDown handler has marked the key handled, and it
            // gets the same event args.
            if (!e.Handled) PassBackKeyPressEvent?.Invoke(this, e);
        }

        private void Box_PreviewKeyDown(object sender, WpfInput.KeyEventArgs e)
        {
            PassBackPreviewKeyDownEvent?.Invoke(this, e);
        }

        private void Box_PreviewMouseDown(object sender, WpfInput.MouseButtonEventArgs e)
        {
            PassBackPreviewMouseClickEvent?.Invoke(this, e);
        }

        private void Box_TextChanged(object sender, WpfControls.TextChangedEventArgs e)
        {
            // Any change, including one made in code, marks the field as changed.
            DataChanged = true;
            // DataChanged is already true when the pass-back listeners run.
            PassBackTextChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        #region Text box properties

        public override string Text
        {
            get { return _box == null ? string.Empty : _box.Text; }
            // A null value is stored as empty text.
            set { if (_box != null) _box.Text = value ?? string.Empty; }
        }

        public bool Multiline
        {
            get { return _box != null && _box.AcceptsReturn; }
            set { if (_box != null) _box.AcceptsReturn = value; }
        }

        public bool WordWrap
        {
            get { return _box != null && _box.TextWrapping != System.Windows.TextWrapping.NoWrap; }
            // Any wrapping mode other than NoWrap reads as true, and setting true always selects
            // Wrap.
            set { if (_box != null) _box.TextWrapping = value ? System.Windows.TextWrapping.Wrap : System.Windows.TextWrapping.NoWrap; }
        }

        public bool ReadOnly
        {
            get { return _box != null && _box.IsReadOnly; }
            set { if (_box != null) _box.IsReadOnly = value; }
        }

        public bool SpellCheck
        {
            get { return _box != null && _box.SpellCheck.IsEnabled; }
            set { if (_box != null) _box.SpellCheck.IsEnabled = value; }
        }

        public double FontSize
        {
            get { return _box == null ? 0 : _box.FontSize; }
            set { if (_box != null) _box.FontSize = value; }
        }

        public WpfControls.ScrollBarVisibility VerticalScrollBarVisibility
        {
            // With no box, Auto is reported.
            get { return _box == null ? WpfControls.ScrollBarVisibility.Auto : _box.VerticalScrollBarVisibility; }
            set { if (_box != null) _box.VerticalScrollBarVisibility = value; }
        }

        public int SelectionStart
        {
            get { return _box == null ? 0 : _box.SelectionStart; }
            set { if (_box != null) _box.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return _box == null ? 0 : _box.SelectionLength; }
            set { if (_box != null) _box.SelectionLength = value; }
        }

        public string SelectedText
        {
            get { return _box == null ? string.Empty : _box.SelectedText; }
            set { if (_box != null) _box.SelectedText = value ?? string.Empty; }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                base.BackColor = value;
                // The WinForms colour is copied channel by channel, alpha included, into a new WPF
                // brush, so the host and the box show the same background.
                if (_box != null) _box.Background = new WpfMedia.SolidColorBrush(WpfMedia.Color.FromArgb(value.A, value.R, value.G, value.B));
            }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                if (_box != null) _box.Foreground = new WpfMedia.SolidColorBrush(WpfMedia.Color.FromArgb(value.A, value.R, value.G, value.B));
            }
        }

        #endregion

        #region Spelling

        public bool HasSpellingError
        {
            // Errors count only while spell checking is on; a forward search from index 0 that
            // returns a negative index means there are none.
            get { return _box != null && _box.SpellCheck.IsEnabled && _box.GetNextSpellingErrorCharacterIndex(0, System.Windows.Documents.LogicalDirection.Forward) >= 0; }
        }

        /// <summary>Selects the first misspelled word and scrolls it into view.</summary>
        public void MakeFirstSpellingErrorVisible()
        {
            if (_box == null) return;
            int index = _box.GetNextSpellingErrorCharacterIndex(0, System.Windows.Documents.LogicalDirection.Forward);
            if (index < 0) return;
            // The box gets focus first so the selection is shown.
            _box.Focus();
            // The selection covers exactly the misspelled word, starting at the first error.
            _box.Select(index, _box.GetSpellingErrorLength(index));
            _box.ScrollToLine(_box.GetLineIndexFromCharacterIndex(index));
        }

        #endregion

        #region Field settings

        public bool DataChanged { get; set; }
        public string DataField { get; set; } = string.Empty;
        public bool KillF7Default { get; set; }

        public bool HasChangeHistory
        {
            get { return _hasChangeHistory; }
            set
            {
                _hasChangeHistory = value;
                SetModeColors(value, GlobalConstants.BackColorForControlsWithChangeHistory, GlobalConstants.ForeColorForControlsWithChangeHistory);
            }
        }

        public bool HasSecurity
        {
            get { return _hasSecurity; }
            set
            {
                _hasSecurity = value;
                SetModeColors(value, GlobalConstants.BackColorForControlsWithSecurity, GlobalConstants.ForeColorForControlsWithSecurity);
            }
        }

        // As in VbxTextBox: whichever mode is set last decides the colours, and turning one on enables the box.
        private void SetModeColors(bool on, Color back, Color fore)
        {
            if (on)
            {
                BackColor = back;
                ForeColor = fore;
                // Turning a mode on also enables the host; turning it off leaves Enabled as it is.
                Enabled = true;
            }
            else
            {
                // Turning a mode off restores the standard window colours.
                BackColor = SystemColors.Window;
                ForeColor = SystemColors.WindowText;
            }
        }

        /// <summary>
        /// In change-history or security mode the text can't be edited: only keys that move the caret or
        /// select are allowed. showMessage is set when a key that would edit the text was pressed.
        /// </summary>
        public bool IsAllowedKeyForHistoryOrSecurityMode(WpfInput.Key key, ref bool showMessage)
        {
            switch (key)
            {
                case WpfInput.Key.Left:
                case WpfInput.Key.Right:
                case WpfInput.Key.Up:
                case WpfInput.Key.Down:
                case WpfInput.Key.Home:
                case WpfInput.Key.End:
                case WpfInput.Key.PageUp:
                case WpfInput.Key.PageDown:
                case WpfInput.Key.Tab:
                case WpfInput.Key.LeftShift:
                case WpfInput.Key.RightShift:
                case WpfInput.Key.LeftCtrl:
                case WpfInput.Key.RightCtrl:
                    // Navigation keys, Tab and bare Shift or Ctrl pass without a message.
                    return true;
                case WpfInput.Key.C:
                case WpfInput.Key.A:
                    // Copy and select all leave the text as it is.
                    if ((WpfInput.Keyboard.Modifiers & WpfInput.ModifierKeys.Control) != 0) return true;
                    // Without Ctrl, C or A would type a letter, so they are refused with a
                    // message.
                    showMessage = true;
                    return false;
                default:
                    // All other keys are refused. F1–F24 are refused silently; anything else, such
                    // as a letter or Delete, also sets showMessage. showMessage is only ever set
                    // to true here, never cleared, so the caller must reset it.
                    if (key < WpfInput.Key.F1 || key > WpfInput.Key.F24) showMessage = true;
                    return false;
            }
        }

        /// <summary>Shows the field caption beside the box (required fields get "* " in the window colour).</summary>
        public void UpdateDynamicLabel(string text, Color color)
        {
            if (_dynamicLabel == null)
            {
                _dynamicLabel = new Label();
            }
            // Color.Blue marks a required field: ("Name", Blue) shows "* Name" in the window text
            // colour.
            if (color == Color.Blue)
            {
                text = "* " + text;
                color = SystemColors.WindowText;
            }
            _dynamicLabel.AutoSize = true;
            _dynamicLabel.Text = text;
            _dynamicLabel.ForeColor = color;
            // The parent is set again on each call, so the label follows the host to its current
            // container.
            _dynamicLabel.Parent = Parent;
            _dynamicLabel.TextAlign = ContentAlignment.TopRight;
            MoveDynamicLabel();
        }

        private void MoveDynamicLabel()
        {
            if (_dynamicLabel == null) return;
            // The label's right edge sits 4 pixels left of the host. With host Left 200 and label
            // width 60, the label's Left is 136, and its top is 3 pixels below the host's top.
            _dynamicLabel.Left = Left - _dynamicLabel.Width - 4;
            _dynamicLabel.Top = Top + 3;
            _dynamicLabel.Visible = Visible;
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            // The label is repositioned whenever the host moves, so it stays beside the box.
            MoveDynamicLabel();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (_dynamicLabel != null) _dynamicLabel.Visible = Visible;
        }

        #endregion
    }
}
