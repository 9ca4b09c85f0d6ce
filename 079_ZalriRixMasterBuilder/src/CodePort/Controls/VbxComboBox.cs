/*
 * A ComboBox that records whether its selection changed, stores an integer per item index and can
 * show a companion label to its left. UpdateDynamicLabel creates the label, gives it the combo's
 * parent and places it. After that, OnMove and OnVisibleChanged keep the label aligned with the
 * combo and matching its visibility. A Tag value of "SuppressLabelMove" stops repositioning;
 * UpdateDynamicLabel sets it after placing a label inside an auto-scrolling parent.
 * HasChangeHistory and HasSecurity recolor the box and switch its drop-down style.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class VbxComboBox : ComboBox
    {
        #region private members

        /// <summary>
        /// Every SelectedValueChanged sets this to true, including changes made from code; only the
        /// DataChanged setter clears it.
        /// </summary>
        private bool mDataChanged;
        private bool mHasChangeHistory;
        private bool mHasSecurity;
        private bool mDropDownStyleIsDropDown;

        private string mDataField = String.Empty;
        /// <summary>
        /// Created on the first UpdateDynamicLabel call and null before that, which is why both
        /// label-handling methods check for null.
        /// </summary>
        private Label mDynamicLabel;

        // this is a dictionary of item data (because of a limitation in the framework)
        private SortedList<int, int> mItemData = new SortedList<int, int>();

        #endregion

        #region constructors
        public VbxComboBox()
        {
            // Gives Tag a string value before any comparison with "SuppressLabelMove" in
            // MoveDynamicLabel or UpdateDynamicLabel.
            if (Tag == null)
            {
                Tag = String.Empty;
            }

            SelectedValueChanged += OnSelectedValueChanged;

            ContextMenu = new ContextMenu();
        }

        #endregion

        #region private methods
        private void OnSelectedValueChanged(object sender, EventArgs e)
        {
            this.DataChanged = true;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (mDynamicLabel != null)
            {
                mDynamicLabel.Visible = Visible;
            }
        }

        private int GetTopOffset()
        {
            return 4;
        }

        private int GetLeftPadding()
        {
            return 4;
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            // this bit forces the dynamic label to move with the UI element
            MoveDynamicLabel();
        }

        protected void MoveDynamicLabel()
        {
            // The label's right edge sits GetLeftPadding pixels left of the combo, and its top
            // sits GetTopOffset pixels lower. Example: a combo at (200, 50) with a label 60 wide
            // gives (200 - 60 - 4, 54) = (136, 54).
            if (mDynamicLabel != null && (Tag == null || Tag.ToString() != "SuppressLabelMove"))
            {
                mDynamicLabel.Location = new Point(Location.X - mDynamicLabel.Width - GetLeftPadding(),
                                                   Top + GetTopOffset());
            }
        }

        public void UpdateDynamicLabel(string text, Color color)
        {
            if (mDynamicLabel == null)
            {
                mDynamicLabel = new Label();
            }

            // string is blue by default, which is an indicator of required (or at least a style to deter users from
            // entering a deprecated value) -- so put an asterisk in it, which is how required is shown elsewhere, and set
            // the color to windowText, which in the system colors is black
            if (color == Color.Blue)
            {
                // Only Color.Blue is rewritten. For example, ("Name", Blue) displays "* Name" in
                // WindowText, while any other color is shown as given.
                text = "* " + text;
                color = SystemColors.WindowText;
            }

            // MoveDynamicLabel subtracts the label's Width, so the text and sizing are set before
            // the label is placed.
            mDynamicLabel.AutoSize = true;
            mDynamicLabel.Text = text;
            mDynamicLabel.ForeColor = color;
            // The label shares the combo's container, so both Locations are in the same coordinate
            // space, which the placement arithmetic relies on.
            mDynamicLabel.Parent = Parent;

            // Clearing the suppression lets the MoveDynamicLabel call below reposition the label
            // on every update, even after an earlier update suppressed it.
            if (Tag != null && Tag.ToString() == "SuppressLabelMove")
            {
                Tag = String.Empty;
            }

            // this sets the initial displayed location of the dynamic label
            MoveDynamicLabel();

            // In an auto-scrolling parent the label is placed once, then later OnMove calls leave
            // it alone until the next UpdateDynamicLabel.
            if (Parent is ScrollableControl && ((ScrollableControl)Parent).AutoScroll)
            {
                Tag = "SuppressLabelMove";
            }
        }

        #endregion

        #region public methods

        public int Index // property
        {
            get { return ControlArrays.GetControlIndex(this); }
        }

        public bool IsControlArray // property
        {
            get { return ControlArrays.IsControlArray(this); }
        }

        public bool DataChanged
        {
            get { return mDataChanged; }
            set { mDataChanged = value; }
        }

        /// <summary>
        /// the main db table field name that the control is bound to
        /// </summary>
        public string DataField
        {
            get { return mDataField; }
            set { mDataField = value; }
        }

        public bool HasChangeHistory
        {
            get { return mHasChangeHistory; }
            set
            {
                mHasChangeHistory = value;

                if (mHasChangeHistory)
                {
                    // Setting the flag forces the editable DropDown style and enables the box,
                    // whatever its earlier state.
                    BackColor = GlobalConstants.BackColorForControlsWithChangeHistory;
                    ForeColor = GlobalConstants.ForeColorForControlsWithChangeHistory;
                    DropDownStyle = ComboBoxStyle.DropDown;
                    Enabled = true;
                }
                else
                {
                    BackColor = SystemColors.Window;
                    ForeColor = SystemColors.WindowText;

                    // When the flag is cleared, Enabled is left unchanged, and the style reverts
                    // to DropDownList unless DropDownStyleIsDropDown is set.
                    if (!DropDownStyleIsDropDown)
                    {
                        DropDownStyle = ComboBoxStyle.DropDownList;
                    }
                }
            }
        }

        public bool HasSecurity
        {
            get { return mHasSecurity; }
            set
            {
                // This flag shares colors and style with HasChangeHistory, so setting either one
                // to false resets the box to window colors even if the other flag is still true.
                mHasSecurity = value;

                if (mHasSecurity)
                {
                    BackColor = GlobalConstants.BackColorForControlsWithSecurity;
                    ForeColor = GlobalConstants.ForeColorForControlsWithSecurity;
                    DropDownStyle = ComboBoxStyle.DropDown;
                    Enabled = true;
                }
                else
                {
                    BackColor = SystemColors.Window;
                    ForeColor = SystemColors.WindowText;

                    if (!DropDownStyleIsDropDown)
                    {
                        DropDownStyle = ComboBoxStyle.DropDownList;
                    }
                }
            }
        }

        #endregion

        #region code port methods
        public void SetSelectionToFixedText(string text)
        {
            // With this overload, a match also disables the box.
            SetSelectionToFixedText(text, false);
        }

        public void SetSelectionToFixedText(string text, bool enable)
        {
            // The loop does not stop at the first match, so among case-insensitive duplicates the
            // last one is selected. If nothing matches, neither SelectedIndex nor Enabled changes.
            for(var i = 0; i < Items.Count; i++)
            {
                if (Items[i].ToString().Equals(text, StringComparison.OrdinalIgnoreCase))
                {
                    SelectedIndex = i;
                    Enabled = enable;
                }
            }
        }

        public void SetItemData(int index, int data)
        {
            // Entries are keyed by index, so they do not shift when items are inserted or removed.
            // Setting an index again overwrites its value.
            mItemData[index] = data;
        }

        public int GetItemData(int index)
        {
            // An index with no stored entry returns 0, which looks the same as a stored 0.
            int result = 0;

            if (mItemData.TryGetValue(index, out result))
            {
                return result;
            }
            return 0;
        }

        /// <summary>
        /// Only read when HasChangeHistory or HasSecurity is set to false.
        /// </summary>
        public bool DropDownStyleIsDropDown
        {
            get { return mDropDownStyleIsDropDown; }
            set { mDropDownStyleIsDropDown = value; }
        }

        #endregion
    }
}
