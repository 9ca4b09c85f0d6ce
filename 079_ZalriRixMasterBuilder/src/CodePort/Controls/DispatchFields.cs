using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Holds two lists: listFields (available) and listDisplay (chosen, in order). The only nesting
    /// is one header row followed directly by child rows that begin with CHILDITEM_PREFIX. Every
    /// header helper finds a block by scanning down from the header and stopping at the first row
    /// that is not a child.
    /// </summary>
    public class DispatchFields: UserControl
    {
        /// <summary>
        /// Dispatch fields. The main dispatch was quite complex and required the elements of header and child items supported to accommodate the
        /// 'Equipment' header in the past. Email utilized the easier single row list of items approach. To accommodate the technician app and
        /// but not causing an overhaul in email the fields sent to the list start as a single string but are converted over to have the headers
        /// and child items when translated from email to dispatch.
        /// </summary>

        public delegate void FieldListChangeEventHandler();

        /// <summary>
        /// Takes no arguments. It fires after every add, remove and move, so listeners must read
        /// the lists again.
        /// </summary>
        public event FieldListChangeEventHandler FieldListChange;

        public static readonly string EQUIPMENT_HEADER = "[Equipment]";
        /// <summary>
        /// A row is a child purely because its text starts with these three spaces. Any field name
        /// given this prefix will be treated as nested.
        /// </summary>
        public static readonly string CHILDITEM_PREFIX = "   ";
        public static readonly string EQUIPMENT_CHILDITEM_PREFIX = "EQ - ";
        public static readonly string EQUIPMENT_DESCRIPTION = CHILDITEM_PREFIX + EQUIPMENT_CHILDITEM_PREFIX + "Description";
        public static readonly string EQUIPMENT_MANUFACTURER = CHILDITEM_PREFIX + EQUIPMENT_CHILDITEM_PREFIX + "Manufacturer";
        public static readonly string EQUIPMENT_MANUFACTURERPARTNUMBER = CHILDITEM_PREFIX + EQUIPMENT_CHILDITEM_PREFIX + "Manufacturer Part #";
        public static readonly string EQUIPMENT_SERIALNUMBER = CHILDITEM_PREFIX + EQUIPMENT_CHILDITEM_PREFIX + "Serial #";
        public static readonly string EQUIPMENT_NOTES = CHILDITEM_PREFIX + EQUIPMENT_CHILDITEM_PREFIX + "Notes";

        #region Controls
        private System.ComponentModel.IContainer components;
        public Button cmd_MoveDown;
        public Button cmd_MoveUp;
        public Button cmd_Remove;
        public Button cmd_Add;
        private ListBox listFields;
        private ListBox listDisplay;
        private Label label4;
        private Label label5;
        #endregion

        #region Properties
        public bool IsEmail { get; set; }
        private bool IsAdjustedForScreenDPI { get; set; }
        #endregion

        #region Field Variables
        /// <summary>
        /// This order also sets where ReplaceField puts a removed field back in the available list.
        /// Reordering it changes that placement.
        /// </summary>
        private string[] fields = new string[]{
                           "Order Number", "Client Name", "Description",
                           "Client Location", "Client Address 1", "Client Address 2",
                           "Client City", "Client Zip Code",
                           "Client Phone", "Contact", "Customer PO",
                           "Location Notes", "Service Area",
                           "Start Time", "Duration", "Type", "Work Order Priority"
        };
        #endregion

        #region Constructor and methods called by constructor
        public DispatchFields()
        {
            InitializeComponent();

            PopulateFieldList();
        }

        private void PopulateFieldList()
        {
            listFields.Items.Clear();
            for (int i = 0; i < fields.Length; i++)
            {
                listFields.Items.Add(fields[i]);
            }
        }
        #endregion

        #region Event handlers
        private void cmd_Add_Click(object sender, EventArgs e)
        {
            if (listFields.SelectedItem == null)
                return;

            // Keeping the old index selects the row that slid into the removed row's place. The
            // clamp falls back to the last row, or to -1 (no selection) when the list is empty.
            int selectedIndex = listFields.SelectedIndex;

            if (!HandleNestedListMove(listFields, listDisplay))
            {
                listDisplay.Items.Add(listFields.SelectedItem);
                listDisplay.SelectedIndex = listDisplay.Items.Count - 1;
                listFields.Items.Remove(listFields.SelectedItem);
            }

            //Set list field index to selected index if possible
            if (selectedIndex <= (listFields.Items.Count - 1))
                listFields.SelectedIndex = selectedIndex;
            else
                listFields.SelectedIndex = listFields.Items.Count - 1;

            ResetCmdButtonEnablement();
            listFields.Focus();

            // could raise datachanged event
            if (FieldListChange != null)
                FieldListChange();
        }

        /// <summary>
        /// Runs at most once per instance and only after the handle exists. Called earlier, it does
        /// nothing and can be called again. Example: with a factor of 1.5, the button gap is
        /// (int)(4 × 1.5) = 6 px. Casting truncates, so 1.25 gives 5.
        /// </summary>
        public void AdjustForScreenDPI()
        {
            if (!IsAdjustedForScreenDPI && this.Created)
            {
                listFields.Height = this.Height - listFields.Top - 4;

                int left = this.listDisplay.Left;
                int top = this.listFields.Bottom - this.cmd_MoveUp.Height;
                this.cmd_MoveUp.Location = new System.Drawing.Point(left, top);

                //Space the bottom buttons a bit equally from each other.
                left = this.cmd_MoveUp.Left + this.cmd_MoveUp.Width + (int)(4d * GlobalConstants.dpiFactor);
                top = this.cmd_MoveUp.Top;
                this.cmd_MoveDown.Location = new System.Drawing.Point(left, top);

                //Balance the lists above the bottom buttons.
                this.listDisplay.Height = this.cmd_MoveUp.Top - (int)(6d * GlobalConstants.dpiFactor) - this.listDisplay.Top;

                IsAdjustedForScreenDPI = true;
            }
        }

        /// <summary>
        /// Puts the field back at its position in the base field order. It counts how many earlier
        /// base fields are currently available. Example: if only "Order Number" is available,
        /// returning "Description" goes to index 1. A name not in the base fields (an email-only
        /// field) is counted past every available base field, so it lands after them.
        /// </summary>
        private void ReplaceField(string field)
        {
            int availableFieldListIndex = 0;
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i] == field)
                    break;
                if (this.listFields.Items.Contains(fields[i]))
                    availableFieldListIndex++;
            }
            this.listFields.Items.Insert(availableFieldListIndex, field);
        }

        private void cmd_MoveUp_Click(object sender, EventArgs e)
        {
            MoveFieldUp();
        }

        private void cmd_MoveDown_Click(object sender, EventArgs e)
        {
            MoveFieldDown();
        }

        private void MoveFieldUp()
        {
            if (this.listDisplay.SelectedIndex > 0)
            {
                var itemBeingMoved = listDisplay.SelectedItem;

                if (!MoveHeaderUp(this.listDisplay.SelectedIndex))
                {
                    int selectedIndex = this.listDisplay.SelectedIndex;
                    //Swap elements one position up, unless moving up above a header (when moving down there are different rules)
                    string itemString = this.listDisplay.Items[selectedIndex - 1].ToString();

                    //Header logic
                    if (!IsChild(itemBeingMoved.ToString()) &&
                        IsChild(itemString))
                    {
                        //Only move child items.  Headers move as an entire block (see MoveUpHeader)
                        int headerIndex = GetHeaderIndexForChild(selectedIndex - 1, this.listDisplay);
                        MoveHeaderDown(headerIndex);
                    }
                    else
                    {
                        var itemElement = this.listDisplay.Items[selectedIndex - 1];
                        this.listDisplay.Items[selectedIndex - 1] = itemBeingMoved;
                        this.listDisplay.Items[selectedIndex] = itemElement;
                    }

                }
                //Reset selection, because in the case of a move up header where the child coming up
                //has another child, the child coming up is directly replaced with the header and
                //needs to be selected properly.
                this.listDisplay.SelectedIndex = this.listDisplay.Items.IndexOf(itemBeingMoved);

                this.listDisplay.Focus();

                // could raise datachanged event
                if (FieldListChange != null)
                    FieldListChange();
            }
        }

        private void MoveFieldDown()
        {
            if (this.listDisplay.SelectedIndex >= 0 &&
                this.listDisplay.SelectedIndex < (this.listDisplay.Items.Count - 1))
            {
                //Swap elements one position down, unless moving down above or below a header (when moving up there are different rules)
                var itemBeingMoved = this.listDisplay.SelectedItem;

                if (!MoveHeaderDown(this.listDisplay.SelectedIndex))
                {
                    int selectedIndex = this.listDisplay.SelectedIndex;
                    string itemString = this.listDisplay.Items[selectedIndex + 1].ToString();

                    //Header logic
                    if (IsHeader(itemString))
                    {
                        MoveHeaderUp(selectedIndex + 1);
                    }
                    else
                    {
                        var itemElement = this.listDisplay.Items[selectedIndex + 1];
                        this.listDisplay.Items[selectedIndex + 1] = itemBeingMoved;
                        this.listDisplay.Items[selectedIndex] = itemElement;
                    }
                }
                //Reset selection, because in the case of a move up header where the child coming up
                //has another child, the child coming up is directly replaced with the header and
                //needs to be selected properly.
                this.listDisplay.SelectedIndex = this.listDisplay.Items.IndexOf(itemBeingMoved);

                this.listDisplay.Focus();

                // could raise datachanged event
                if (FieldListChange != null)
                    FieldListChange();
            }
        }

        private void Onlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            ResetCmdButtonEnablement();
        }
        #endregion

        #region Command button management
        private void ResetCmdButtonEnablement()
        {
            if (this.listFields.Items.Count > 0 && this.listFields.SelectedIndex >= 0)
                this.cmd_Add.Enabled = true;
            else
                this.cmd_Add.Enabled = false;

            if (this.listDisplay.Items.Count > 0 && this.listDisplay.SelectedIndex >= 0)
                this.cmd_Remove.Enabled = true;
            else
                this.cmd_Remove.Enabled = false;

            string currentSelectedItem = (this.listDisplay.SelectedIndex >= 0) ? this.listDisplay.Items[this.listDisplay.SelectedIndex].ToString() : string.Empty;

            //Handle header limitation.
            //Nested lists are sorted by header, so we only need to check what the index of the item's header
            //is then use that number to check its range with the selected item, since they must be within one
            //item of each other.
            //The index math gets tricky, as the header must only be immediately above or below the selected item and the last item
            //it could be when it moves down requires knowledge of the child count.
            if (IsChild(currentSelectedItem))
            {
                int headerIndex = GetHeaderIndexForChild(this.listDisplay.SelectedIndex, this.listDisplay);

                //selectedIndex-1 is immediately above the header because there is at least one child,
                //which is required for it to be shown.
                this.cmd_MoveUp.Enabled = headerIndex < this.listDisplay.SelectedIndex - 1;

                //A child cannot move down past the last child of its header.
                int endOfChildBlockIndex = (headerIndex >= 0) ? GetLastChildItemIndex(this.listDisplay.Items[headerIndex].ToString(), this.listDisplay) : -1;
                this.cmd_MoveDown.Enabled = endOfChildBlockIndex != this.listDisplay.SelectedIndex;
            }
            else
            {
                //Disable move up/move down buttons on specific indexes.
                if (this.listDisplay.SelectedIndex > 0)
                    this.cmd_MoveUp.Enabled = true;
                else
                    this.cmd_MoveUp.Enabled = false;

                // A header can move down only if some row follows the end of its child block.
                if (IsHeader(currentSelectedItem))
                {
                    int endOfChildBlockIndex = GetLastChildItemIndex(currentSelectedItem, this.listDisplay);
                    this.cmd_MoveDown.Enabled = endOfChildBlockIndex != (this.listDisplay.Items.Count - 1);
                }
                else
                {
                    if (this.listDisplay.SelectedIndex >= 0 &&
                            this.listDisplay.SelectedIndex < this.listDisplay.Items.Count - 1)
                        this.cmd_MoveDown.Enabled = true;
                    else
                        this.cmd_MoveDown.Enabled = false;
                }
            }

        }
        #endregion

        #region Methods to support changing state of DispatchFields control
        /// <summary>
        /// Every row gets a trailing comma, including the last. An empty list gives an empty
        /// string. Child rows keep their leading spaces, for example "Client Name,[Equipment],   EQ
        /// - Serial #,".
        /// </summary>
        internal string GetDisplayFieldList()
        {
            var fieldString = string.Empty;
            for (int i = 0; i < this.listDisplay.Items.Count; i++)
            {
                fieldString += this.listDisplay.Items[i]?.ToString() + ",";
            }
            return fieldString;
        }

        /// <summary>
        /// Headers stay in the available list because some of their children may still be there.
        /// SetDisplayFieldList later drops headers left with no children.
        /// </summary>
        internal void AddToDisplayList(string nextField)
        {
            this.listDisplay.Items.Add(nextField);
            if (!IsHeader(nextField))
                this.listFields.Items.Remove(nextField);
        }

        internal void ResetLists()
        {
            this.listDisplay.Items.Clear();
            PopulateFieldList();
        }

        /// <summary>
        /// fields is consumed in place. The loop ends only because each call shortens it. A null
        /// argument throws on Length.
        /// </summary>
        internal void SetDisplayFieldList(string fields)
        {
            //If nothing trips the default to the older version of defaults
            if (fields.Length == 0)
                fields = "Client Name,Client Phone,Description,Client Address 1,Client Address 2,Client City,Contact";

            while (fields.Length > 0)
            {
                AddToDisplayList(MBString.Str_Nxt_Stx(ref fields, ","));
            }

            //Clean up. When child items don't have a header, it shouldn't be allowed. Email originally didn't use
            //headers or child items when it was developed, and added them along with dispatch and would cause a crash if
            //there was a mismatch. Unexpected crashes are to be avoided, even if the cause is usually clearly from what
            //was developed afterwards.
            List<object> removeItems = new List<object>();
            foreach (object listItem in this.listFields.Items)
            {
                if (IsHeader(listItem.ToString()) &&
                    GetNumberOfChildItems(listItem.ToString(), this.listFields) <= 0)
                {
                    removeItems.Add(listItem);
                }
            }
            foreach (var listItem in removeItems)
                this.listFields.Items.Remove(listItem);
        }

        /// <summary>
        /// The header must come before its children: a child belongs to a block only by following
        /// the header contiguously. ResetLists restores only the base fields, so these rows are
        /// gone after a reset unless this is called again.
        /// </summary>
        internal void SetupForEmail()
        {
            listFields.Items.Add("Work Order Notes");
            listFields.Items.Add("Scheduled Date");
            listFields.Items.Add(EQUIPMENT_HEADER);
            listFields.Items.Add(EQUIPMENT_DESCRIPTION);
            listFields.Items.Add(EQUIPMENT_MANUFACTURER);
            listFields.Items.Add(EQUIPMENT_MANUFACTURERPARTNUMBER);
            listFields.Items.Add(EQUIPMENT_SERIALNUMBER);
            listFields.Items.Add(EQUIPMENT_NOTES);
        }

        /// <summary>
        /// Counts only the base fields, not the email additions.
        /// </summary>
        internal int GetNumberOfFields()
        {
            return fields.Length;
        }
        #endregion

        #region Children and header (dispatch) support methods

        /// <summary>
        /// Special case where only equipment is supported nested field list.
        /// 
        /// Moves header and items from one list to the other must follow the rule of having a bit of a count on the list
        /// the header and children for the op to be permitted. This stems from Equipment headers and child items on dispatch fields
        /// with all of the child items being deleted and the Equipment header item items remaining and getting confusing for end users.
        /// </summary>
        /// <param name="moveFrom"></param>
        /// <param name="moveTo"></param>
        private bool HandleNestedListMove(ListBox moveFrom, ListBox moveTo)
        {
            var selectedListItem = moveFrom.SelectedItem.ToString(); //header or child

            if (!IsChild(selectedListItem) &&
                !IsHeader(selectedListItem))
            {
                return false;
            }

            int moveToSelectedIndex = -1;

            //This section determines what needs to be moved and where based on what was selected.
            if (IsHeader(selectedListItem))
            {
                //Determine if the header already exists in the target list. The header includes all following children not including another header.
                int headerListIndex = GetHeaderIndex(selectedListItem, moveTo);
                List<object> childList = GetChildItems(selectedListItem, moveFrom);

                //Header doesn't exist in target, add both the header and its children to the target list
                if (headerListIndex < 0)
                {
                    //Add header to target list
                    moveTo.Items.Add(moveFrom.SelectedItem);
                    foreach (var childItem in childList)
                    {
                        moveTo.Items.Add(childItem);
                    }
                }
                else
                {
                    int lastChildItemIndex = GetLastChildItemIndex(selectedListItem, moveTo);
                    foreach (var childItem in childList)
                    {
                        moveTo.Items.Insert(lastChildItemIndex + 1, childItem);
                    }
                }

                //Delete everything the header and all its children from the source
                moveFrom.Items.Remove(moveFrom.SelectedItem);
                foreach (var childItem in childList)
                {
                    moveFrom.Items.Remove(childItem);
                }

                moveToSelectedIndex = GetHeaderIndex(selectedListItem, moveTo);
            }
            else if (IsChild(selectedListItem))
            {
                int headerListIndex = GetHeaderIndexForChild(moveFrom.Items.IndexOf(moveFrom.SelectedItem), moveFrom);
                //Proceed only if there is a header. This might seem odd, but there shouldn't be child items without a header, even
                //if via stale data. If the header index >= 0 then the children exist.
                if (headerListIndex >= 0)
                {
                    string headerListItem = moveFrom.Items[headerListIndex].ToString();

                    //Determine if the header exists in the target list
                    int targetHeaderListIndex = GetHeaderIndex(headerListItem, moveTo);

                    //Header doesn't exist in target, add both the header and its children to the target list
                    if (targetHeaderListIndex < 0)
                    {
                        //Add header to target list
                        moveTo.Items.Add(headerListItem);
                        moveTo.Items.Add(moveFrom.SelectedItem);
                        moveToSelectedIndex = moveTo.Items.Count - 1;
                    }
                    else
                    {
                        int lastChildItemIndex = GetLastChildItemIndex(headerListItem, moveTo);
                        moveTo.Items.Insert(lastChildItemIndex + 1, moveFrom.SelectedItem);
                        moveToSelectedIndex = lastChildItemIndex + 1;
                    }

                    //Remove the child from the source list
                    if (GetNumberOfChildItems(headerListItem, moveFrom) <= 1) //selected item is a child, so there must be at least >= 1 so 1 is the rule for check
                        moveFrom.Items.RemoveAt(headerListIndex);

                    moveFrom.Items.Remove(moveFrom.SelectedItem);
                }
            }

            if (moveToSelectedIndex > 0 && moveToSelectedIndex < moveTo.Items.Count)
                moveTo.SelectedIndex = moveToSelectedIndex;

            return true;
        }

        private int GetNumberOfChildItems(string header, ListBox listBox)
        {
            var childItems = GetChildItems(header, listBox);
            return childItems.Count;
        }

        /// <summary>
        /// Get the header for a child. Children are nested and tight packed but it might be helpful to do validation.
        /// </summary>
        /// <param name="childIndex"></param>
        /// <param name="listBox"></param>
        /// <returns>The index for the header, or if no header -1.</returns>
        private int GetHeaderIndexForChild(int childIndex, ListBox listBox)
        {
            int headerIndex = -1;
            if (childIndex > 0 &&
                listBox.Items.Count > childIndex &&
                IsChild(listBox.Items[childIndex].ToString()))
            {
                for (int i = childIndex - 1; i >= 0; i--)
                {
                    if (IsHeader(listBox.Items[i].ToString()))
                    {
                        headerIndex = i;
                        break;
                    }
                }
            }

            return headerIndex;
        }

        private bool IsHeader(string itemString)
        {
            if (string.Compare(itemString, EQUIPMENT_HEADER, true) == 0)
                return true;
            return false;
        }

        /// <summary>
        /// An empty string is never a child. ResetCmdButtonEnablement relies on this when nothing
        /// is selected.
        /// </summary>
        private bool IsChild(string itemString)
        {
            if (itemString.Length >= CHILDITEM_PREFIX.Length &&
                itemString.Substring(0, CHILDITEM_PREFIX.Length) == CHILDITEM_PREFIX)
                return true;
            return false;
        }

        /// <summary>
        /// Inclusive of just children and not the header.
        /// </summary>
        /// <param name="header"></param>
        /// <param name="listBox"></param>
        /// <returns>List of lstbox items</returns>
        private List<object> GetChildItems(string header, ListBox listBox)
        {
            List<object> childList = new List<object>();
            int headerIndex = GetHeaderIndex(header, listBox);
            if (headerIndex >= 0 && listBox.Items.Count > headerIndex + 1)
            {
                for (int i = headerIndex + 1; i < listBox.Items.Count; i++)
                {
                    //Nested non header below fields are nested, we only want to include the space
                    if (!IsChild(listBox.Items[i].ToString()))
                        break;
                    else
                        childList.Add(listBox.Items[i]);
                }
            }
            return childList;
        }

        /// <summary>
        /// Gets the index of the last list box item directly assigned to the specified header
        /// </summary>
        /// <param name="header"></param>
        /// <param name="listBox"></param>
        /// <returns>Either -1 for header not found or the index of the item</returns>
        private int GetLastChildItemIndex(string header, ListBox listBox)
        {
            int headerIndex = GetHeaderIndex(header, listBox);
            if (headerIndex < 0)
            {
                return -1;
            }
            int lastChildIndex = -1;
            if (listBox.Items.Count > headerIndex + 1)
            {
                for (int i = headerIndex + 1; i < listBox.Items.Count; i++)
                {
                    //Since these are nested the padding is what counts
                    if (!listBox.Items[i].ToString().StartsWith(CHILDITEM_PREFIX))
                        break;
                    //Nested non header below fields are nested, we only want to include the space
                    lastChildIndex = i;
                }
            }
            return lastChildIndex;
        }

        /// <summary>
        /// Gets the list box item pointer for the header object
        /// </summary>
        /// <param name="header"></param>
        /// <returns></returns>
        private int GetHeaderIndex(string header, ListBox listBox)
        {
            foreach (object childObj in listBox.Items)
            {
                if (string.Compare(header, childObj.ToString().Trim(), true) == 0)
                    return listBox.Items.IndexOf(childObj);
            }
            return -1;
        }

        private void cmd_Remove_Click(object sender, EventArgs e)
        {
            if (this.listDisplay.SelectedItem == null)
                return;

            int selectedIndex = this.listDisplay.SelectedIndex;

            if (!HandleNestedListMove(this.listDisplay, this.listFields))
            {
                ReplaceField(this.listDisplay.SelectedItem.ToString());

                this.listFields.SelectedItem = this.listDisplay.SelectedItem;
                this.listDisplay.Items.Remove(this.listDisplay.SelectedItem);
            }

            //Set list display index to selected index if possible
            if (selectedIndex <= (this.listDisplay.Items.Count - 1))
                this.listDisplay.SelectedIndex = selectedIndex;
            else
                this.listDisplay.SelectedIndex = this.listDisplay.Items.Count - 1;

            ResetCmdButtonEnablement();
            this.listDisplay.Focus();

            // could raise datachanged event
            if (FieldListChange != null)
                FieldListChange();
        }

        /// <summary>
        /// Handles upwards movement of headers within the moveTo list. This method should only be called when the
        /// destination list is the display list.
        /// </summary>
        /// <param name="selectedIndex"></param>
        /// <returns></returns>
        private bool MoveHeaderUp(int selectedIndex)
        {
            //Cannot move up above first item
            if (selectedIndex > 0)
            {
                var itemBeingMoved = this.listDisplay.Items[selectedIndex];

                if (IsHeader(itemBeingMoved.ToString()))
                {
                    int headerIndex = selectedIndex;
                    int lastChildItemIndex = GetLastChildItemIndex(itemBeingMoved.ToString(), this.listDisplay);
                    var itemElement = this.listDisplay.Items[headerIndex - 1];
                    this.listDisplay.Items.Remove(itemElement);
                    this.listDisplay.Items.Insert(lastChildItemIndex, itemElement);
                    ResetCmdButtonEnablement();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handles downwards movement of headers within the moveTo list. This method should only be called when the
        /// destination list is the display list.
        /// 
        /// For downwards movement the number of children is taken into account, which is not true for the children nor
        /// for headers movign upward.
        /// </summary>
        /// <param name="selectedIndex"></param>
        /// <returns></returns>
        private bool MoveHeaderDown(int selectedIndex)
        {
            //Cannot move down below last item or last item -1, because nothing can be below the header if there are child items
            //or the header is the last item and cannot move.
            if (selectedIndex >= 0 && selectedIndex < this.listDisplay.Items.Count - 2)
            {
                var itemBeingMoved = this.listDisplay.Items[selectedIndex];

                if (IsHeader(itemBeingMoved.ToString()))
                {
                    int headerIndex = selectedIndex;
                    int lastChildItemIndex = GetLastChildItemIndex(itemBeingMoved.ToString(), this.listDisplay);

                    if (lastChildItemIndex < this.listDisplay.Items.Count - 1)
                    {
                        var itemElement = this.listDisplay.Items[lastChildItemIndex + 1];
                        this.listDisplay.Items.Remove(itemElement);
                        this.listDisplay.Items.Insert(headerIndex, itemElement);
                    }
                    ResetCmdButtonEnablement();
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cmd_MoveDown = new System.Windows.Forms.Button();
            this.cmd_MoveUp = new System.Windows.Forms.Button();
            this.cmd_Remove = new System.Windows.Forms.Button();
            this.cmd_Add = new System.Windows.Forms.Button();
            this.listFields = new System.Windows.Forms.ListBox();
            this.listDisplay = new System.Windows.Forms.ListBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmd_MoveDown
            // 
            this.cmd_MoveDown.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cmd_MoveDown.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_MoveDown.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_MoveDown.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_MoveDown.Location = new System.Drawing.Point(378, 170);
            this.cmd_MoveDown.Name = "cmd_MoveDown";
            this.cmd_MoveDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_MoveDown.Size = new System.Drawing.Size(88, 25);
            this.cmd_MoveDown.TabIndex = 4;
            this.cmd_MoveDown.Text = "Move Down";
            this.cmd_MoveDown.UseVisualStyleBackColor = true;
            this.cmd_MoveDown.Click += new System.EventHandler(this.cmd_MoveDown_Click);
            // 
            // cmd_MoveUp
            // 
            this.cmd_MoveUp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cmd_MoveUp.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_MoveUp.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_MoveUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_MoveUp.Location = new System.Drawing.Point(286, 170);
            this.cmd_MoveUp.Name = "cmd_MoveUp";
            this.cmd_MoveUp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_MoveUp.Size = new System.Drawing.Size(88, 25);
            this.cmd_MoveUp.TabIndex = 3;
            this.cmd_MoveUp.Text = "Move Up";
            this.cmd_MoveUp.UseVisualStyleBackColor = true;
            this.cmd_MoveUp.Click += new System.EventHandler(this.cmd_MoveUp_Click);
            // 
            // cmd_Remove
            // 
            this.cmd_Remove.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Remove.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Remove.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Remove.Location = new System.Drawing.Point(194, 87);
            this.cmd_Remove.Name = "cmd_Remove";
            this.cmd_Remove.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Remove.Size = new System.Drawing.Size(84, 25);
            this.cmd_Remove.TabIndex = 5;
            this.cmd_Remove.Text = "<- Remove";
            this.cmd_Remove.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.cmd_Remove.UseVisualStyleBackColor = true;
            this.cmd_Remove.Click += new System.EventHandler(this.cmd_Remove_Click);
            // 
            // cmd_Add
            // 
            this.cmd_Add.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Add.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Add.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Add.Location = new System.Drawing.Point(194, 58);
            this.cmd_Add.Name = "cmd_Add";
            this.cmd_Add.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Add.Size = new System.Drawing.Size(84, 25);
            this.cmd_Add.TabIndex = 1;
            this.cmd_Add.Text = "Add ->";
            this.cmd_Add.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmd_Add.UseVisualStyleBackColor = true;
            this.cmd_Add.Click += new System.EventHandler(this.cmd_Add_Click);
            // 
            // listFields
            // 
            this.listFields.AllowDrop = true;
            this.listFields.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.listFields.FormattingEnabled = true;
            this.listFields.IntegralHeight = false;
            this.listFields.ItemHeight = 15;
            this.listFields.Location = new System.Drawing.Point(6, 24);
            this.listFields.Name = "listFields";
            this.listFields.Size = new System.Drawing.Size(180, 171);
            this.listFields.TabIndex = 0;
            this.listFields.SelectedIndexChanged += new System.EventHandler(this.Onlist_SelectedIndexChanged);
            // 
            // listDisplay
            // 
            this.listDisplay.AllowDrop = true;
            this.listDisplay.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.listDisplay.FormattingEnabled = true;
            this.listDisplay.IntegralHeight = false;
            this.listDisplay.ItemHeight = 15;
            this.listDisplay.Location = new System.Drawing.Point(286, 24);
            this.listDisplay.Name = "listDisplay";
            this.listDisplay.Size = new System.Drawing.Size(180, 140);
            this.listDisplay.TabIndex = 2;
            this.listDisplay.SelectedIndexChanged += new System.EventHandler(this.Onlist_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label4.Location = new System.Drawing.Point(284, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(167, 15);
            this.label4.TabIndex = 29;
            this.label4.Text = "Show these fields in this order:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label5.Location = new System.Drawing.Point(4, 5);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 15);
            this.label5.TabIndex = 30;
            this.label5.Text = "Available fields:";
            // 
            // DispatchFields
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.cmd_MoveDown);
            this.Controls.Add(this.cmd_MoveUp);
            this.Controls.Add(this.listDisplay);
            this.Controls.Add(this.cmd_Remove);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmd_Add);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.listFields);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "DispatchFields";
            this.Size = new System.Drawing.Size(471, 201);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
