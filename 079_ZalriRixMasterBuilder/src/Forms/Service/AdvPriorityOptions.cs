using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sage.ExtensionMethods;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Service
{
    public partial class AdvPriorityOptions : Form
    {
        #region Member Variables

        /// <summary>
        /// Indexed by priority number 1 to 8, which is also the recnum of the matching priort row.
        /// Slot 0 stays null, so every loop starts at 1.
        /// </summary>
        private PrioritySection[] sections = new PrioritySection[9];   //index 0 is not used in this one.
        /// <summary>
        /// Indices 1 to 7 hold the buttons. Each button's Tag equals its index, so the Tag read in
        /// OnInsertClick selects the section the new item goes above.
        /// </summary>
        private Button[] insertButtons = new Button[8];                //the insert buttons will never be needed on the last item so we need 8
        private bool isInserting = false;
        /// <summary>
        /// Stays -1 until the first insert click and is set to 0 after an insert. ValidateCloseOK
        /// indexes sections with it only while isInserting is true.
        /// </summary>
        private int insertID = -1;
        const bool SKIPJOBSECURITY = true; 
        private string formBasicCaption = string.Empty;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Sections must have at least nine entries; only 1 to 8 are read.
        /// </summary>
        public AdvPriorityOptions(PrioritySection[] Sections)
        { 
            InitializeComponent();

            //assign the 8 sections to their visual counterparts
            this.section1.SetValues(Sections[1].Title, Sections[1].RGBColor, Sections[1].ID);
            this.section2.SetValues(Sections[2].Title, Sections[2].RGBColor, Sections[2].ID);
            this.section3.SetValues(Sections[3].Title, Sections[3].RGBColor, Sections[3].ID);
            this.section4.SetValues(Sections[4].Title, Sections[4].RGBColor, Sections[4].ID);
            this.section5.SetValues(Sections[5].Title, Sections[5].RGBColor, Sections[5].ID);
            this.section6.SetValues(Sections[6].Title, Sections[6].RGBColor, Sections[6].ID);
            this.section7.SetValues(Sections[7].Title, Sections[7].RGBColor, Sections[7].ID);
            this.section8.SetValues(Sections[8].Title, Sections[8].RGBColor, Sections[8].ID);
            
            //add the sections to the array
            sections[1] = section1;  
            sections[2] = section2;
            sections[3] = section3;
            sections[4] = section4;
            sections[5] = section5;   
            sections[6] = section6;
            sections[7] = section7;
            sections[8] = section8;  

            // add the buttons to the array
            insertButtons[1] = btnInsert0;  // the array index is the item id displayed, the button
            insertButtons[2] = btnInsert1;  // name is one smaller.
            insertButtons[3] = btnInsert2;
            insertButtons[4] = btnInsert3;
            insertButtons[5] = btnInsert4;
            insertButtons[6] = btnInsert5;
            insertButtons[7] = btnInsert6;

            SetInsertEnablements();            
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Enables the insert buttons when at least one section is still free.
        /// </summary>
        private void SetInsertEnablements()
        {
            // Inserting needs a blank slot to shift items into, so once all eight sections have
            // titles every insert button is disabled.
            bool flag = false;          

            // go from worst to best    
            for (int i = (sections.Length - 1); i >= 1; i--)                        // sections is one longer than items to test...
            {
                if (string.IsNullOrEmpty(sections[i].Title))    // there is a free section
                {
                    flag = true;
                    break;
                }            
            }
            EnableInsertButtons(flag);
        }

        private void EnableInsertButtons(bool flag)
        {
            // Covers sections 1 to 7 only, the ones that own an insert button. Section 8 gets its
            // delete visibility below.
            for (int i = 1; i < insertButtons.Length; i++) 
            {
                insertButtons[i].Enabled = flag;   //enable or disable everything

                // lets look at a section and see if it is active, if it is use it's value with this button
                // otherwise, make the button disapear.  It may be set back to life when the insert
                // button is pressed. The delete button will work the same way.

                if (string.IsNullOrEmpty(sections[i].Title))
                {
                    insertButtons[i].Visible = false;  // do not display this one
                    sections[i].IsDeleteVisible = false; // nothing to delete here
                }
                else
                {
                    insertButtons[i].Visible = true;  // display this one
                    sections[i].IsDeleteVisible = true; // section is valid...don't make it disapear                    
                }
            }

            // the last section has no insert button, so handle its delete button separately

            if (string.IsNullOrEmpty(sections[(sections.Length - 1)].Title))
            {                
                sections[(sections.Length - 1)].IsDeleteVisible = false; // last item is blank
            }
            else
            {
                sections[(sections.Length - 1)].IsDeleteVisible = true; // display last item
            }
        }

        private void EnableDeleteButtons(bool flag)
        {
            for (int i = 1; i < insertButtons.Length; i++)
            {
                sections[i].IsDeleteVisible = flag;
            }
        }

        /// <summary>
        /// There are three outcomes. Deletion is refused when only one titled section remains. The
        /// section is cleared in place when no titled section follows id. Otherwise, after a Yes,
        /// items shift and work orders are renumbered.
        /// </summary>
        private void OnCanDelete(int id)
        {
            int cnt = 0;
            bool isPlaceholders = false;

            //count all non-blank rows and check for items behind us
            for (int x = 1; x < sections.Length; x++) 
            {
                if (sections[x].Title != "") 
                {
                    cnt++;
                    // A titled section after id means the later priority numbers would leave a
                    // gap, so renumbering is needed.
                    if (x > id) 
                        isPlaceholders = true;
                }
            }

            if (cnt == 1) // last item cannot be deleted.
            {
                string message = "Unable to continue. The system needs to have at least one item defined. " + "You cannot delete the last item.";
                ZalriRix.Messaging.MBMessageBox.mbMsgBox(message);
            }
            else if (!isPlaceholders)  // if there are only items in front of us, just clear ourselves...
            {
                // Nothing follows this level, so no work order or schedule priority is touched;
                // only the priort row is removed.
                sections[id].ClearTitle();
                UpdateListDelete(id);

                using (NorveTor.SQL.Connection conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (RENBEREN.SQL.Transaction tran = conn.BeginTransaction())
                        {
                            UpdatePriorityTable(tran);
                            tran.Commit();
                        }
                    }
                    catch (RENBEREN.SQL.Exceptions.SQLException ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                        VELNENIX.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
            }
            else  // if there are items behind us, renumber everything
            {
                string message = "Removing this item will result in the subsequent items being ";
                message += "renumbered to fill in the gap. ";
                message += "This includes reassigning values on existing work orders to reflect the new numbering.";
                message += "\n\r" + "\n\r" + "Do you want to continue?";

                if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(message, Convert.ToInt32(MessageBoxButtons.YesNo)) == (int)DialogResult.Yes)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // The on-screen list is shifted first because UpdatePriorityTable writes the
                    // table from the sections' current values.
                    UpdateListDelete(id);  // update the list sections in the user window

                    // get the connection ready to do the database updates

                    using (NorveTor.SQL.Connection conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        try
                        {
                            using (NorveTor.SQL.Transaction tran = conn.BeginTransaction())
                            {
                                // This loop must run upward. Level id moves to id - 1, then id + 1
                                // moves to id. Going downward would move a level onto x and then
                                // pick those rows up again at x, so they would shift twice.
                                for (int x = id; x < sections.Length; x++)
                                {
                                    UpdateRecords(tran, x, true);
                                }
                                UpdatePriorityTable(tran);    // save the priority table changes in sqldb
                                tran.Commit();
                            }
                        }
                        catch (RENBEREN.SQL.Exceptions.SQLException ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                            VELNENIX.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                        }
                    }
                    this.Cursor = Cursors.Default;
                }
            }
        }

        private void OnInsertClick(object sender, EventArgs e)
        {
            Button btn = (Button)sender;

            // Tag holds the section number, which is one more than the digit in the button name:
            // btnInsert0 carries "1".
            insertID = int.Parse(btn.Tag.ToString());  // the id of the section is tied to the button by tag
            
            // The same button toggles between Insert and OK, so its text is the only record of
            // which step this click is.
            if (btn.Text == "OK")  // the insert button becomes the OK button when pushed, later on in the same cycle
                                   // the delete buttons will also become visible again.
            {
                this.isInserting = false;   // turn off insert mode

                // if there is not a section name show the warning message

                if (sections[insertID].Title.Length == 0)
                {
                    string message = "Unable to continue. Items need to have a name.";
                    message += "\r\n\r\n" + "Do you want to restore " + insertID.ToString() + " - " + sections[insertID].OriginalTitle + "?";

                    // put Title back the way it was if OK

                    if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(message, Convert.ToInt32(MessageBoxButtons.YesNo)) == (int)DialogResult.Yes)
                    {
                        sections[insertID].Restore();
                        sections[insertID].Changes = false;
                    }
                }
                else
                {                    
                    // add new priority   

                    this.Cursor = Cursors.WaitCursor;
                    // The database is written only at OK. Until then, the shift from
                    // UpdateListInsert exists on screen only.
                    FinalizeInsert(insertID);

                    // reset controls
                    //---------------
                    sections[insertID].DisallowEdit();
                    btn.Text = "Insert";                                    // change button back so it works down the list after 
                    EnableDeleteButtons(true);                              // back to normal...available to edit, delete and titled should always be visible..
                    toolTip1.SetToolTip(btn, "Insert a new item above this one");
                    insertID = 0;
                    this.Cursor = Cursors.Default;
                }
            }
            else  // take the option for direct db update and insert if confirmed.
            {
                string message = "Inserting an item will result in the subsequent items being ";
                message += "renumbered to create a space. ";
                message += "This includes reassigning values on existing work orders to reflect the new numbering.";
                message += "\n\r" + "\n\r" + "Do you want to continue?";

                if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(message, Convert.ToInt32(MessageBoxButtons.YesNo)) == (int)DialogResult.Yes)
                {
                    //all visible buttons are disabled until inserting a new item is finished.
                    EnableInsertButtons(false);
                    EnableDeleteButtons(false);
                    btn.Enabled = true;      // enable ok button
                    btn.Text = "OK";         // change button to OK
                    toolTip1.SetToolTip(btn, "Apply changes to the database.");
                    // Until OK, the list shown differs from the database, and ValidateCloseOK
                    // warns before that is thrown away.
                    this.isInserting = true; // in insert mode, plan for actions that may get abandoned before ok button pressed...
                
                    // show a blank item

                    UpdateListInsert(insertID);

                    // mark items available, editable, focused  
                    sections[insertID].AllowEdit();
                }
            }
        }

        private void FinalizeInsert(int id)
        {
            //save the priority table.
            using (NorveTor.SQL.Connection conn = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (NorveTor.SQL.Transaction tran = conn.BeginTransaction())
                    {
                        UpdatePriorityTable(tran);

                        // This loop must run downward, the mirror of the delete loop. Each level
                        // moves to x + 1 before level x - 1 moves onto x. It starts at 9, one past
                        // the last section.
                        for (int x = sections.Length; x >= id; x--)
                        {
                            UpdateRecords(tran, x, false);
                        }
                        tran.Commit();
                    }
                }
                catch (RENBEREN.SQL.Exceptions.SQLException ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                    VELNENIX.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                    // SetInsertEnablements is skipped here, and Commit is reached only when every
                    // update succeeded.
                    return;
                }
            }
            SetInsertEnablements();
        }


        // update the list sections by adding a blank in the position specified
        //
        private void UpdateListInsert(int id)
        {
            // A blank section must exist after id, or the scan runs past index 8. Example: id 3
            // with 1 to 5 titled gives j = 6. Slot 6 takes 5, 5 takes 4 and 4 takes 3, which
            // leaves slot 3 for the new item.
            int i = id + 1;

            // find an empty section
            //
            for (; !string.IsNullOrEmpty(sections[i].Title); i++)
            {
                ; // no action
            }

            int j = i;
            
            // Shift everything back, clearing a spot at id

            for (; i > id; i--)              
            {
                sections[i].SetValues(sections[i - 1].Title, sections[i - 1].RGBColor, sections[i - 1].ID, true);
            }

            // IDs move with the titles, so slot j now holds the key of row j - 1. Clearing it
            // makes UpdatePriorityTable add a new row for recnum j instead of updating one.
            sections[j].ID = string.Empty;
        }

        /// <summary>
        /// Titles and colors move up one slot while each slot keeps its own ID, because priort rows
        /// are keyed by position. The first slot with nothing behind it is cleared with its ID
        /// kept, and UpdatePriorityTable later treats that as a delete.
        /// </summary>
        private void UpdateListDelete(int id)
        {
            bool flag = false;

            for (int i = id; i < sections.Length - 1; i++)
            {
                // Set what is in back to myself 

                if (string.IsNullOrEmpty(sections[i + 1].Title) == false)
                {
                    // Set the section to what is behind me.
                    sections[i].SetValues(sections[i + 1].Title, sections[i + 1].RGBColor, sections[i].ID, true);
                }
                else  // spot in back is empty so clear me and go.
                {
                    sections[i].SetValues("", "255|0|0|0", sections[i].ID, true);		// Clear this section and stop the shifting
                    flag = true;
                    break;
                }
            }

            // No blank was found, so all eight were titled and the last slot must be cleared here.
            if (flag == false)
            {
                sections[sections.Length - 1].SetValues("", "255|0|0|0", sections[sections.Length - 1].ID, true); // clear the last section
            }

            //now that there is a space at the end, we can see any necessary insert buttons again
            EnableInsertButtons(true);
        }

        /// <summary>
        /// Only sections with Changes set are written. A blank title with an ID deletes the row for
        /// recnum i. An empty ID adds a row and stores the new key. Anything else updates title and
        /// color by recnum.
        /// </summary>
        private void UpdatePriorityTable(RENBEREN.SQL.Transaction transaction)
        {
            // only 8 in table = one at a time number
            for (int i = 1; i < sections.Length; i++)  // note...skips 0, since array is one too big
            {
                if (sections[i].Changes)
                {
                    if (string.IsNullOrEmpty(sections[i].Title) && !string.IsNullOrEmpty(sections[i].ID))
                    {
                        // the control is cleared, but has values...delete it...
                        Dictionary<string, string> keyFields = new Dictionary<string, string>();
                        keyFields.Add("recnum", i.ToString());
                        DataAccess.MiddleMan.DeleteRecord(transaction, "priort", keyFields);
                    }
                    else if (string.IsNullOrEmpty(sections[i].ID))
                    {
                        // add a new priority
                        List<DataAccess.RecordDataInfo> fields = new List<DataAccess.RecordDataInfo>();
                        fields.Add(new DataAccess.RecordDataInfo("recnum", i.ToString()));
                        fields.Add(new DataAccess.RecordDataInfo("title_", sections[i].Title));
                        fields.Add(new DataAccess.RecordDataInfo("color_", sections[i].RGBColor));
                        string newKey = "";
                        DataAccess.MiddleMan.AddNewParentRecord(transaction, "priort", fields, out newKey);
                        sections[i].ID = newKey;
                    }
                    else
                    {
                        //update existing priority
                        DataAccess.MiddleMan.IsUpdatedField(transaction, "priort", "title_\tcolor_", sections[i].Title + "\t" + sections[i].RGBColor, i.ToString(), "recnum", false);                
                    }
                    sections[i].Changes = false;
                }
            }
        }

        /// <summary>
        /// Moves every srvinv row at priority i to i - 1 for a delete or to i + 1 for an insert.
        /// Each of that row's srvsch lines is also shifted by one, starting from the line's own
        /// priority. Lines are found through their work order, not through their priority value.
        /// </summary>
        private void UpdateRecords(RENBEREN.SQL.Transaction transaction, int i, bool isDelete)
        {
            //update priority in all records
            string[] val = new string[3];
            List<string> recnum = new List<string>();
            List<string> linnum = new List<string>();

            //update all the priority fields on all the service items
            string fieldList = "recnum";  // select items set at priority being deleted or inserted
            string sqlStatement = "Select " + fieldList + " from srvinv where priort = " + i.ToString();
            DataAccess.RowData row = DataAccess.MiddleMan.ReadData(transaction, sqlStatement, true);
            List<string> fields = row.GetFieldData();
            foreach (string s in fields)
            {
                // inlucdes dbkey in first position
                val = StringUtilities.MBString.ConvertToStringArray(s);
                // val[0] is the db key, so the selected recnum is at index 1.
                recnum.Add(val[1]);  // db key
            }

            // always move it to the right position..from 3 to 4 or 3 to 2
            if (isDelete)
            {
                i--;    // remove from old spot
            }
            else
            {
                i++;    // add to new bucket
            }

            // update priorities on other tables....

            fieldList = "linnum,priort";

            // a little sloppy to not just get ready to update them when we access their key.  Not too slow for wos/jobs
            // less than 1000 since these are only the ones with this priority...Should not run many iterations.

            foreach (string s in recnum)
            {
                // update work order and job batch headers to show new priority - which has been advanced to mean something else
                DataAccess.MiddleMan.IsUpdatedField(transaction, "srvinv", "priort", i.ToString(), s, "recnum", false);

                linnum = new List<string>();  // reset list of items in work orders and grab items for this one...
                sqlStatement = "Select " + fieldList + " from srvsch where recnum = " + s;
                row = DataAccess.MiddleMan.ReadData(transaction, sqlStatement, true);
                List<string> linnums = row.GetFieldData();
                foreach (string l in linnums)
                {
                    // includes dbkey in first position
                    val = ZalriRix.StringUtilities.MBString.ConvertToStringArray(l);
                    // insert priority, db key and line number together
                    linnum.Add(val[2] + s + "|" + val[1]);
                }

                // update each line item that is using this record key and line number combo.
                foreach (string l in linnum)
                {
                    // Only the first character is read, so the priority must be a single digit.
                    // The key then runs from index 1 up to the '|'.
                    int flag = int.Parse(l.Substring(0, 1));  // convert priority of item being scheduled to int

                    // same logic as above, decrement for delete and increment for insert
                    if (isDelete)
                    {
                        flag--;
                    }
                    else
                    {
                        flag++;
                    }

                    // find offset of | then get the end of the string.  parse out and send up as line number and
                    // from the beginning to where we found the divider to key...

                    int ind = l.IndexOf("|");

                    Dictionary<string, string> keyFields = new Dictionary<string, string>();
                    keyFields.Add("linnum", l.Substring(ind + 1));
                    // For "31042|5", ind is 6, so the key is Substring(1, 5) = "1042" and the line
                    // number is "5". The key must contain no '|'.
                    keyFields.Add("recnum", l.Substring(1, ind - 1));

                    DataAccess.MiddleMan.IsUpdatedField(transaction, "srvsch", "priort", flag.ToString(), keyFields, false);
                }
            }            
        }

        #endregion Private Methods

        #region Form Sizing

        private void AdvPriorityOptions_Shown(object sender, EventArgs e)
        {
            this.EnsureVisible();

            // update the dynamic title bar using this.Text as the base

            this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            btnInsert0.Focus();
        }

        private void AdvPriorityOptions_Load(object sender, System.EventArgs e)
        {
            // make a copy of the base title for the future...
            this.formBasicCaption = this.Text;


            UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false, false);

            label1.Font = new System.Drawing.Font(this.Font.FontFamily, this.Font.Size, System.Drawing.FontStyle.Bold);

            int origWidth = this.Width;
            // Width minus ClientSize.Width is the frame thickness, so the client area ends up as
            // label1's width plus equal margins on both sides.
            this.Width = this.Width - this.ClientSize.Width + this.label1.Width + this.label1.Left * 2;
            // Half the change keeps the controls centered. For example, if the form grows by 20
            // pixels, every section and button moves right by 10.
            int diffWidth = (this.Width - origWidth) / 2;

            section1.Left = section1.Left + diffWidth;
            section2.Left = section2.Left + diffWidth;
            section3.Left = section3.Left + diffWidth;
            section4.Left = section4.Left + diffWidth;
            section5.Left = section5.Left + diffWidth;
            section6.Left = section6.Left + diffWidth;
            section7.Left = section7.Left + diffWidth;
            section8.Left = section8.Left + diffWidth;

            btnInsert0.Left = btnInsert0.Left + diffWidth;
            btnInsert1.Left = btnInsert1.Left + diffWidth;
            btnInsert2.Left = btnInsert2.Left + diffWidth;
            btnInsert3.Left = btnInsert3.Left + diffWidth;
            btnInsert4.Left = btnInsert4.Left + diffWidth;
            btnInsert5.Left = btnInsert5.Left + diffWidth;
            btnInsert6.Left = btnInsert6.Left + diffWidth;

            // Aligns Close with the insert button column.
            btnClose.Left = btnInsert6.Left;
            
        }

        #endregion Form Sizing

        #region Form Event Handlers

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion Form Event Handlers

        #region Prevent Closing Over Active Insert Option Check

        /// <summary>
        /// Called by OS window manager when closing a window.
        /// </summary>
        private void AdvPriorityOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (false == ValidateCloseOK())
            {
                e.Cancel = true;
                return;
            }
        }

        private bool ValidateCloseOK()
        {
            // isInserting is checked first, so sections is never indexed with -1 or 0. A blank
            // title means nothing would be lost, so there is no prompt.
            if (isInserting == true && sections[insertID].Title.Length > 0)
            {
                string message = "If you close this window now you will lose your changes. To save your ";
                message += "changes, do not close now and then click the OK button.";
                message += "\n\r" + "\n\r" + "Do you want to close this window?";

                if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(message, Convert.ToInt32(MessageBoxButtons.YesNo)) == (int)DialogResult.No)
                {
                    return (false);
                }
            }
            return(true);
        }

        private void AdvPriorityOptions_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so the form sees Escape before the focused
            // control. Close raises FormClosing, which runs ValidateCloseOK.
            if (e.KeyCode == Keys.Escape)
            {
                // fires the validate closing event...

                this.Close();
            }
        }

        #endregion Prevent Closing
    }
}
