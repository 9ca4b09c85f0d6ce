/*
 * A Windows Forms text box with spell checking that keeps track of edits and repositions helper
 * controls that belong to it. Outside the designer, the constructor loads three custom
 * dictionaries, builds an eight-item context menu, and sets DataChanged whenever the text changes.
 * When the box moves, resizes or changes visibility, it moves or shows the caption label made by
 * UpdateDynamicLabel and the buttons found at its own index in the form's Btn_Wnd, Btn_Sht and
 * Btn_Find arrays. When the box is attached to a toolbar text box, it copies that box's size and
 * position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class VbxTextBox : TextBoxWithSpellCheck
    {
        [DllImport("user32.dll", EntryPoint = "HideCaret")]
        public static extern void HideCaretAPI(IntPtr hwnd);

        /// <summary>
        /// Returns false only while LicenseManager reports design-time use, so the constructor can
        /// skip dictionary path lookups that need a running application.
        /// </summary>
        private static bool IsRunTimeMode()
        {
            bool returnValue = true;
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
            {
                returnValue = false;
            }
            return returnValue;

        }

        /// <summary>
        /// Set to true by every TextChanged, including changes made in code; this class never
        /// clears it, so a caller must set DataChanged back to false.
        /// </summary>
        private bool _DataChanged;
        public bool KillF7Default
        {
            get;
            set;
        }
        private string _DataField = string.Empty;
        private bool _HideCaret;
        private bool _HasChangeHistory;
        private bool _HasSecurity;
        private bool _SelectTextOnEnter = true;
        private Label _DynamicLabel = null;
        /// <summary>
        /// True from OnEnter until the next mouse down or the next message with value 7 (focus
        /// set); it lets the first click after entering keep the whole text selected.
        /// </summary>
        private bool _DoTextSelect = false;
        /// <summary>
        /// When true, PreProcessMessage reports every message as already handled.
        /// </summary>
        private bool _SuppressMessages = false;
        private MenuItem mnuUndo;
        private MenuItem divider1;
        private MenuItem mnuCut;
        private MenuItem mnuCopy;
        private MenuItem mnuPaste;
        private MenuItem mnuDelete;
        private MenuItem divider2;
        private MenuItem mnuSelectAll;

        public VbxTextBox()
        {
            // Custom dictionaries are added only at run time; in the designer the box gets just
            // its menu and handlers.
            if (IsRunTimeMode())
            {
                AddCustomDictionary("Private", System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.UserAppDataRootSQL(GlobalConstants.CurUsr), "CustomDictionary.lex"), true);
                AddCustomDictionary("Shared", System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.ProductShareName, "SharedDictionary.lex"), true);
                AddCustomDictionary("Edition", System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.ProgramsFolder, "LocalizationDictionary.lex"), false);
            }

            this.TextChanged += new EventHandler(OnTextChanged);
            // Without this style OnNotifyMessage is never called, and _DoTextSelect would not be
            // reset when focus messages arrive.
            this.SetStyle(ControlStyles.EnableNotifyMessage, true);
            this.ContextMenu = new ContextMenu();
            this.ContextMenu.Popup += new EventHandler(this.ContextMenu_Popup);
            mnuUndo = new MenuItem();
            divider1 = new MenuItem();
            mnuCut = new MenuItem();
            mnuCopy = new MenuItem();
            mnuPaste = new MenuItem();
            mnuDelete = new MenuItem();
            divider2 = new MenuItem();
            mnuSelectAll = new MenuItem();
            // Positions 0 to 7 in this array are fixed: ContextMenu_Popup and SetCutCopyDelete
            // enable items by these numbers, so inserting or reordering items breaks the enabling
            // logic.
            this.ContextMenu.MenuItems.AddRange(new MenuItem[] {
            this.mnuUndo,
            this.divider1,
            this.mnuCut,
            this.mnuCopy,
            this.mnuPaste,
            this.mnuDelete,
            this.divider2,
            this.mnuSelectAll});

            this.mnuUndo.Index = 0;
            this.mnuUndo.Text = "Undo";
            this.mnuUndo.Click += new EventHandler(mnuUndo_Click);

            this.divider1.Index = 1;
            // A menu item whose text is "-" is drawn as a separator line.
            this.divider1.Text = "-";

            this.mnuCut.Index = 2;
            this.mnuCut.Text = "Cut";
            this.mnuCut.Click += new EventHandler(mnuCut_Click);

            this.mnuCopy.Index = 3;
            this.mnuCopy.Text = "Copy";
            this.mnuCopy.Click += new EventHandler(mnuCopy_Click);

            this.mnuPaste.Index = 4;
            this.mnuPaste.Text = "Paste";
            this.mnuPaste.Click += new EventHandler(mnuPaste_Click);

            this.mnuDelete.Index = 5;
            this.mnuDelete.Text = "Delete";
            this.mnuDelete.Click += new EventHandler(mnuDelete_Click);

            this.divider2.Index = 6;
            this.divider2.Text = "-";

            this.mnuSelectAll.Index = 7;
            this.mnuSelectAll.Text = "SelectAll";
            this.mnuSelectAll.Click += new EventHandler(mnuSelectAll_Click);
        }

        #region Properties

        private void OnTextChanged(object sender, EventArgs e)
        {
            DataChanged = true;
        }

        private int GetTopOffset()
        {
            int offset = 3;
            return Top + offset;
        }

        private int GetLeftPadding()
        {
            return 4;
        }

        /// <summary>
        /// Keeps the caption label, the find indicator and the side buttons lined up with the box's
        /// new position, as set out in the methods called below.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);

            // move the dynamic label
            MoveDynamicLabel();

            // move the indexed field indicator
            MoveIndexedFieldIndicator();

            // if this is a control with related buttons we need to move them also.
            MoveRelatedButtons();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

        }

        public override bool PreProcessMessage(ref System.Windows.Forms.Message msg)
        {
            // this override allows us to suppress windows messages for the control.

            return _SuppressMessages || base.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// Only the focus-set message is handled here, and it just clears the pending
        /// select-on-click flag.
        /// </summary>
        protected override void OnNotifyMessage(Message m)
        {
            // WM_SETFOCUS
            if (m.Msg == 7)
            {
                _DoTextSelect = false;
            }
        }

        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The flag is read before base.OnMouseDown runs, because the base handling places the
            // caret and would otherwise lose the selection that OnEnter made.
            bool processControlMessage = ((!this.Multiline) && (SelectTextOnEnter) && (_DoTextSelect));
            base.OnMouseDown(e);

            // Selecting all again after the base call brings back the whole-text selection that
            // the click replaced; _DoTextSelect is then cleared, so only the first click after
            // entering behaves this way and later clicks place the caret normally.
            if ((processControlMessage) && (!ReadOnly) && (Enabled))
            {
                SelectAll();
            }
            _DoTextSelect = false;
        }

        /// <summary>
        /// Entering a single-line or multiline box selects all of its text if it is editable and
        /// enabled. The flag is set afterwards so that a click which caused the entry can select
        /// the text again in OnMouseDown.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            if ((SelectTextOnEnter) && (!ReadOnly) && (Enabled))
            {
                SelectAll();
            }

            _DoTextSelect = true;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            MoveRelatedButtons();
        }

        bool mSuppressSelectOnFocus = false;
        [Browsable(false)]
        public bool SuppressSelectOnFocus
        {
            get { return mSuppressSelectOnFocus; }
            set { mSuppressSelectOnFocus = value; }
        }
        /// <summary>
        /// For focus that arrives by keyboard, Windows Forms raises Enter before GotFocus.
        /// Select(0, 0) therefore undoes OnEnter's SelectAll and puts the caret at the start when
        /// SuppressSelectOnFocus is set.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            if (SuppressSelectOnFocus)
            {
                Select(0, 0);
            }


            // The caret is hidden each time focus arrives, after the base handling has run, by
            // calling the user32 HideCaret function on the control's window handle.
            if (_HideCaret)
                HideCaretAPI(Handle);

        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        /// <summary>
        /// The caption label and the Wnd and Sht buttons follow the box's visibility. The find
        /// indicator is hidden along with the box but is never shown again here.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (_DynamicLabel != null)
            {
                _DynamicLabel.Visible = Visible;
            }

            HideShowRelatedButtons(Visible);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Places the buttons at this box's index to its right. Btn_Wnd sits directly after the
        /// box, and Btn_Sht sits after Btn_Wnd if that button was moved, otherwise directly after
        /// the box. Example: Left 100, Width 80 and a Wnd button 20 wide give Wnd.Left 180 and
        /// Sht.Left 200.
        /// </summary>
        protected void MoveRelatedButtons()
        {
            bool buttonMoved = false;

            Form theForm = FindForm();

            if (theForm != null)
            {
                int index = ControlArrays.GetControlIndex(this);

                // Index 0 and negative indexes are skipped, so nothing is moved for those.
                if (index > 0)
                {
                    Button[] wndButtons = TypeResolver.GetReflectedFieldFromForm<Button[]>(theForm, "Btn_Wnd");

                    // Each array is read from the form by field name and checked for null, length
                    // and empty slot, so forms without these arrays are left alone.
                    if (wndButtons != null && wndButtons.Length > index && wndButtons[index] != null)
                    {
                        wndButtons[index].Left = Left + Width;

                        buttonMoved = true;
                    }

                    Button[] shtButtons = TypeResolver.GetReflectedFieldFromForm<Button[]>(theForm, "Btn_Sht");

                    if (shtButtons != null && shtButtons.Length > index && shtButtons[index] != null)
                    {
                        if (buttonMoved)
                        {
                            shtButtons[index].Left = wndButtons[index].Left + wndButtons[index].Width;
                        }
                        else
                        {
                            shtButtons[index].Left = Left + Width;

                        }
                    }

                }
            }
        }

        protected void HideShowRelatedButtons(bool show)
        {
            Form theForm = FindForm();

            if (theForm != null)
            {
                int index = ControlArrays.GetControlIndex(this);

                if (index > 0)
                {
                    Button[] wndButtons = TypeResolver.GetReflectedFieldFromForm<Button[]>(theForm, "Btn_Wnd");

                    if (wndButtons != null && wndButtons.Length > index && wndButtons[index] != null)
                    {
                        wndButtons[index].Visible = show;
                    }

                    Button[] shtButtons = TypeResolver.GetReflectedFieldFromForm<Button[]>(theForm, "Btn_Sht");

                    if (shtButtons != null && shtButtons.Length > index && shtButtons[index] != null)
                    {
                        shtButtons[index].Visible = show;
                    }

                    if (show == false)
                    {
                        // The Btn_Find array is read only when hiding.
                        VbxPictureBox[] btnFind = TypeResolver.GetReflectedFieldFromForm<VbxPictureBox[]>(theForm, "Btn_Find");

                        if (btnFind != null && btnFind.Length > index && btnFind[index] != null)
                        {
                            btnFind[index].Visible = show;
                        }
                    }
                }
            }
        }

        // Moves the indexed field indicator (if any) along with its control
        protected void MoveIndexedFieldIndicator()
        {
            Form theForm = FindForm();

            if (theForm != null)
            {
                int index = ControlArrays.GetControlIndex(this);

                if (index > 0)
                {
                    VbxPictureBox[] btnFind = TypeResolver.GetReflectedFieldFromForm<VbxPictureBox[]>(theForm, "Btn_Find");

                    if ((btnFind != null) && (btnFind.Length > index) && (btnFind[index] != null))
                    {
                        // The indicator is right-aligned to the box's left edge: an indicator 16
                        // wide beside a box at Left 100 is placed at 84.
                        btnFind[index].Left = Left - btnFind[index].Width;
                    }
                }
            }

        }

        /// <summary>
        /// Right-aligns the label to the left of the box, with a 4-pixel gap, 3 pixels below the
        /// box's top. Example: Location.X 120 and a label 60 wide give X = 56; Top 40 gives Y = 43.
        /// When Tag holds the suppress marker, the label stays where it is.
        /// </summary>
        protected void MoveDynamicLabel()
        {
            if (_DynamicLabel == null || ((Tag != null) && (Tag.ToString() == "SuppressLabelMove")))
            {
                return;
            }

            _DynamicLabel.Location = new Point((Location.X - _DynamicLabel.Width - GetLeftPadding()), GetTopOffset());
        }

        /// <summary>
        /// Creates the label on first use and attaches it to the box's current parent. Blue is
        /// treated as the marker for a required field: the text gets a "* " prefix and is drawn in
        /// WindowText. For example, "Name" in blue becomes "* Name" in the normal text color.
        /// </summary>
        public void UpdateDynamicLabel(string text, Color color)
        {
            if (_DynamicLabel == null)
            {
                _DynamicLabel = new Label();
            }

            if (color == Color.Blue)       // this is a required field
            {
                text = "* " + text;
                color = SystemColors.WindowText; // only required should be marked with blue
            }

            _DynamicLabel.AutoSize = true;
            _DynamicLabel.Text = text;
            _DynamicLabel.ForeColor = color;

            _DynamicLabel.Parent = Parent;
            _DynamicLabel.TextAlign = ContentAlignment.TopRight;

            // The suppress marker is cleared first so the MoveDynamicLabel call below always
            // places the label. Any other Tag value is left untouched.
            if ((Tag != null) && (Tag.ToString() == "SuppressLabelMove"))
            {
                Tag = string.Empty;
            }

            MoveDynamicLabel();

            // Inside an auto-scrolling parent the marker is set again, so later OnMove calls leave
            // the label where this call put it.
            if (Parent is ScrollableControl &&
                ((ScrollableControl)Parent).AutoScroll == true)
            {
                Tag = "SuppressLabelMove";
            }

        }

        #endregion

        #region public properties

        /// <summary>
        /// Both values come from ControlArrays, so they depend on how the form registered this box,
        /// not on anything stored in this class.
        /// </summary>
        public int Index
        {
            get
            {
                return ControlArrays.GetControlIndex(this);
            }
        }

        public bool IsControlArray
        {
            get
            {
                return ControlArrays.IsControlArray(this);
            }
        }

        public bool DataChanged
        {
            get { return _DataChanged; }
            set { _DataChanged = value; }
        }

        public string DataField
        {
            get { return _DataField; }
            set { _DataField = value; }
        }

        public bool HideCaret
        {
            get { return _HideCaret; }
            set { _HideCaret = value; }
        }

        public bool HasChangeHistory
        {
            get
            {
                return _HasChangeHistory;
            }
            // Turning this on applies the change-history colors and forces the box enabled.
            // Turning it off restores the system window colors but leaves Enabled unchanged, even
            // if HasSecurity colors were showing.
            set
            {
                _HasChangeHistory = value;

                if (_HasChangeHistory)
                {
                    BackColor = GlobalConstants.BackColorForControlsWithChangeHistory;
                    ForeColor = GlobalConstants.ForeColorForControlsWithChangeHistory;
                    Enabled = true;
                }
                else
                {
                    BackColor = SystemColors.Window;
                    ForeColor = SystemColors.WindowText;
                }
            }
        }

        public bool HasSecurity
        {
            get
            {
                return _HasSecurity;
            }
            // This works the same way as HasChangeHistory but uses the security colors. Whichever
            // of the two setters runs last decides the colors.
            set
            {
                _HasSecurity = value;

                if (_HasSecurity)
                {
                    BackColor = GlobalConstants.BackColorForControlsWithSecurity;
                    ForeColor = GlobalConstants.ForeColorForControlsWithSecurity;
                    Enabled = true;
                }
                else
                {
                    BackColor = SystemColors.Window;
                    ForeColor = SystemColors.WindowText;
                }
            }
        }

        public bool IsGridTextBox { get; set; }

        public bool SelectTextOnEnter
        {
            get { return _SelectTextOnEnter; }
            set { _SelectTextOnEnter = value; }
        }

        public bool SuppressMessages
        {
            get { return _SuppressMessages; }
            set { _SuppressMessages = value; }
        }
        #endregion

        #region Context Menu methods

        /// <summary>
        /// Recomputes which menu items are enabled each time the menu opens, so they match the
        /// current text, selection and clipboard contents.
        /// </summary>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu.MenuItems[0].Enabled = this.CanUndo;

            // Cut, Copy and Delete are available only when there is a non-empty selection.
            if (this.Text == string.Empty || this.SelectionLength == 0)
                this.SetCutCopyDelete(false);
            else
                this.SetCutCopyDelete(true);

            // Made change to allow "Paste" only if there is acceptable data on clipboard
            bool pasteCheck = false;

            // Reading the clipboard can throw, for example while another process holds it open, or
            // fail when no data object is returned. Any exception is caught, and Paste stays
            // disabled.
            try
            {
                IDataObject idata = Clipboard.GetDataObject();

                if (idata.GetDataPresent(DataFormats.Text))
                    pasteCheck = true;
            }
            catch
            {
            }

            this.ContextMenu.MenuItems[4].Enabled = pasteCheck;

            // Made change to enable "SelectAll" only if the textbox is not empty & all the text is not selected

            if (this.Text.Length > 0 && this.SelectionLength != this.Text.Length)
                this.ContextMenu.MenuItems[7].Enabled = true;
            else
                this.ContextMenu.MenuItems[7].Enabled = false;
        }

        private void SetCutCopyDelete(bool flag)
        {
            this.ContextMenu.MenuItems[2].Enabled = flag;
            this.ContextMenu.MenuItems[3].Enabled = flag;
            this.ContextMenu.MenuItems[5].Enabled = flag;
        }

        private void mnuUndo_Click(object sender, EventArgs e)
        {
            this.Undo();
        }

        private void mnuCut_Click(object sender, EventArgs e)
        {
            this.Cut();
        }

        private void mnuCopy_Click(object sender, EventArgs e)
        {
            this.Copy();
        }

        private void mnuPaste_Click(object sender, EventArgs e)
        {
            base.Paste();
        }

        private void mnuDelete_Click(object sender, EventArgs e)
        {
            // Delete is done by sending a Delete key press to whatever control has focus, rather
            // than by editing Text directly.
            SendKeys.Send("{DELETE}");
        }

        private void mnuSelectAll_Click(object sender, EventArgs e)
        {
            this.SelectAll();
        }

        #endregion
        #region Menuing for ToolStrip textboxes
        private TextBox _underlyingToolStripTextBox = null;
        private MBToolBar _underlyingToolBar = null;

        /// <summary>
        /// Subscribes to the given toolbar text box's size and location changes. This method does
        /// not remove handlers from a box passed in an earlier call, so
        /// UnhookUnderlyingToolStripTextBox must be called before replacing or discarding the box.
        /// </summary>
        public void SetUnderlyingToolStripTextBox(TextBox underlyingToolStripTextBox, MBToolBar underlyingToolBar)
        {
            _underlyingToolStripTextBox = underlyingToolStripTextBox;
            _underlyingToolBar = underlyingToolBar;

            _underlyingToolStripTextBox.SizeChanged += new EventHandler(this.UnderlyingToolStripTextBox_SizeChanged);
            _underlyingToolStripTextBox.LocationChanged += new EventHandler(this.UnderlyingToolStripTextBox_LocationChanged);
        }

        public void UnhookUnderlyingToolStripTextBox()
        {
            if (_underlyingToolStripTextBox != null)
            {
                _underlyingToolStripTextBox.SizeChanged -= new EventHandler(this.UnderlyingToolStripTextBox_SizeChanged);
                _underlyingToolStripTextBox.LocationChanged -= new EventHandler(this.UnderlyingToolStripTextBox_LocationChanged);
            }
        }

        /// <summary>
        /// Moves this box over the toolbar text box. Left is the tool strip's Left plus the box's
        /// Left. Top adds the toolbar's Top, the strip's Top and the box's Top. For example, 10 + 2
        /// + 3 gives Top 15.
        /// </summary>
        private void UnderlyingToolStripTextBox_LocationChanged(object sender, EventArgs e)
        {
            if (_underlyingToolBar != null && _underlyingToolStripTextBox != null)
            {
                this.Size = _underlyingToolStripTextBox.Size;
                int fakeTextBoxLeft = _underlyingToolBar.toolStrip_DataControl.Left + _underlyingToolStripTextBox.Left;
                int fakeTextBoxTop = _underlyingToolBar.Top + _underlyingToolBar.toolStrip_DataControl.Top + _underlyingToolStripTextBox.Top;
                this.Location = new Point(fakeTextBoxLeft, fakeTextBoxTop);
            }
        }

        /// <summary>
        /// Does the same work as the location handler, but checks only the text box reference, so
        /// _underlyingToolBar must already be set when size changes arrive.
        /// </summary>
        private void UnderlyingToolStripTextBox_SizeChanged(object sender, EventArgs e)
        {
            if (_underlyingToolStripTextBox != null)
            {
                this.Size = _underlyingToolStripTextBox.Size;
                int fakeTextBoxLeft = _underlyingToolBar.toolStrip_DataControl.Left + _underlyingToolStripTextBox.Left;
                int fakeTextBoxTop = _underlyingToolBar.Top + _underlyingToolBar.toolStrip_DataControl.Top + _underlyingToolStripTextBox.Top;
                this.Location = new Point(fakeTextBoxLeft, fakeTextBoxTop);
            }
        }
        #endregion
    }
}
