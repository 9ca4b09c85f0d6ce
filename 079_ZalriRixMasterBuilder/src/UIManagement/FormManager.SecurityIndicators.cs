/*
 * Sets and clears on-screen markers on a form's data-bound controls, grids, buttons and menu
 * items: change-history flags driven by lists of FieldChange records, and security highlights for
 * fields that have at least one security group. Each form-wide method flattens the form with
 * ControlArrays.GetNestedChildControls and then branches on control type. Every security lookup
 * inside one call shares a single database connection and splits a 13-character identifier into
 * two parts. The Set methods only turn markers on, the Clear methods only turn them off, and the
 * Update methods recompute them both ways. The remaining helpers check for a saved per-user form
 * position, test whether a form lies inside its screen, and pick default grid column widths.
 */
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.UIManagement
{
    partial class FormManager
    {
        /// <summary>
        /// Marks controls and grid cells whose fields appear in the change lists: header changes go
        /// to single-value controls anywhere in the form, and grid changes go to individual cells.
        /// Nothing is cleared first, so flags from an earlier call stay until
        /// ClearHistoryIndicatorsForControls runs. Grids are still processed when headerChanges is
        /// empty.
        /// </summary>
        public static void SetHistoryFlagForControls(Form form, List<FieldChange> headerChanges, Dictionary<MBGrid, List<FieldChange>> gridsChanges, Dictionary<string, string> gridsRowKeyTableDotField)
        {
            //Header changes
            if (headerChanges.Count > 0)
            {
                //Create lists for all the different types of controls
                List<Control> nestedChildControls = new List<Control>();
                // The form is walked once and the controls are sorted by type, so each change
                // costs a list search rather than a fresh walk.
                ControlArrays.GetNestedChildControls(form, nestedChildControls);
                List<VbxTextBox> vbxTextBoxes = new List<VbxTextBox>();
                List<VbxComboBox> vbxComboBoxes = new List<VbxComboBox>();
                List<VbxCheckBox> vbxCheckBoxes = new List<VbxCheckBox>();
                List<WpfTextBox> wpfTextBoxes = new List<WpfTextBox>();

                //Add control to appropriate list
                foreach (Control control in nestedChildControls)
                {
                    // These are independent ifs rather than else-ifs, so a control of more than
                    // one listed type would go into every matching list.
                    if (control is VbxTextBox) vbxTextBoxes.Add((VbxTextBox)control);
                    if (control is WpfTextBox) wpfTextBoxes.Add((WpfTextBox)control);
                    if (control is VbxComboBox) vbxComboBoxes.Add((VbxComboBox)control);
                    if (control is VbxCheckBox) vbxCheckBoxes.Add((VbxCheckBox)control);
                }

                //Loop through header list and search for controls with a matching DataField
                //When a match is found set its change history flag
                foreach (FieldChange change in headerChanges)
                {
                    // A change whose DataField has no entry in MiddleMan.fieldProps is skipped
                    // without error.
                    if (MiddleMan.fieldProps.ContainsKey(change.DataField))
                    {
                        //if user editable this field doesn't have history
                        //  the only changes are to the data entry user and date fields
                        //  this change is already shown in the "Last Modified Information" section
                        if (MiddleMan.fieldProps[change.DataField].UsrEdt != 1)
                        {
                            // The lists are searched in a fixed order: VBX text box, WPF text box,
                            // combo box, then check box. Find returns only the first match, so
                            // when two controls bind the same DataField only the first one found
                            // is flagged.
                            Control control = vbxTextBoxes.Find(x => x.DataField == change.DataField);
                            if (control != null)
                            {
                                ((VbxTextBox)control).HasChangeHistory = true;
                            }
                            else
                            {
                                control = wpfTextBoxes.Find(x => x.DataField == change.DataField);
                                if (control != null)
                                {
                                    ((WpfTextBox)control).HasChangeHistory = true;
                                }
                                else
                                {
                                    control = vbxComboBoxes.Find(x => x.DataField == change.DataField);
                                    if (control != null)
                                    {
                                        ((VbxComboBox)control).HasChangeHistory = true;
                                    }
                                    else
                                    {
                                        control = vbxCheckBoxes.Find(x => x.DataField == change.DataField);
                                        if (control != null)
                                        {
                                            ((VbxCheckBox)control).HasChangeHistory = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //Grid changes
            foreach (KeyValuePair<MBGrid, List<FieldChange>> gridChanges in gridsChanges)
            {
                MBGrid grid = gridChanges.Key;
                List<FieldChange> changes = gridChanges.Value;

                if (changes.Count > 0)
                {
                    //We will process each row of the grid and all of its change history.
                    int rowIdColumn;
                    // TryGetValue below overwrites this value, with null when the grid's Name is
                    // not a key. The row loop treats null and empty alike and falls back to
                    // RecordID matching.
                    string fullyQualifiedTableDotField = string.Empty;

                    // Redraw stays off while Row and Col move from cell to cell, and is turned
                    // back on only after every row is done.
                    grid.Redraw = false;
                    grid.IsShowingChangeHistory = true;

                    //The grids often have hidden columns at the end ending with the used for identifying the row of the grid
                    rowIdColumn = grid.Cols - 1;

                    //If this id column is different than the final column of the grid we can change history by RecordKey
                    if (gridsRowKeyTableDotField.TryGetValue(grid.Name, out fullyQualifiedTableDotField))
                    {
                        // With a mapped key field, the id column is wherever that table-dot-field
                        // name sits in the grid, not the last column.
                        rowIdColumn = GridManager.GetColumnNumberOfField(grid, fullyQualifiedTableDotField);
                    }

                    // Rows are examined from 1 up to this count, so row 0 is never matched.
                    int rows = GridManager.Fnd_Lst(grid); //Get number of populated rows

                    for (int row = 1; row <= rows; row++) //Process each row
                    {
                        List<FieldChange> changeList;
                        // In the RecordID branch, every change whose RecordID equals the id cell's
                        // text is gathered for this row.
                        if (string.IsNullOrEmpty(fullyQualifiedTableDotField))
                        {
                            //Change history uses RecordID match and all changes will be flagged on the whole row
                            changeList = changes.FindAll(x => x.RecordID == grid.get_TextMatrix(row, rowIdColumn));
                        } else
                        {
                            // The key field's properties decide how the id cell is compared: a
                            // numeric ("N") field with a non-empty RelFld is matched on its text
                            // before the first '-'.
                            MiddleMan.FldPrp rowFldPrp = new MiddleMan.FldPrp();
                            MiddleMan.Dbs_Get_Prp(fullyQualifiedTableDotField, ref rowFldPrp);
                            // For example, the cell text "1042 - 3" splits to "1042 ", which trims
                            // to "1042" and must equal RecordKey exactly. A cell with no '-' is
                            // compared whole after trimming.
                            if (rowFldPrp.FldTyp == "N" && rowFldPrp.RelFld.Length > 0)
                            {
                                //Change history uses RecordKey (id and suffix combined in a string) 
                                changeList = changes.FindAll(x => x.RecordKey == grid.get_TextMatrix(row, rowIdColumn).Split('-')[0].Trim()); //Find all rows in changes for this change of the master grid
                            } else
                            {
                                //Change history uses RecordKey (string with no suffix)
                                changeList = changes.FindAll(x => x.RecordKey == grid.get_TextMatrix(row, rowIdColumn)); //Find all rows in changes for this change of the master grid
                            }
                        }

                        // Each gathered change flags at most one cell in this row: the one in the
                        // column bound to change.DataField.
                        foreach (FieldChange change in changeList)
                        {
                            if (MiddleMan.fieldProps.ContainsKey(change.DataField))
                            {
                                // Add some Grid cell properties
                                MiddleMan.FldPrp FldInf = MiddleMan.fieldProps[change.DataField];
                                int colNum = GridManager.GetColumnNumberOfField(grid, change.DataField); //Get column number of this field in the grid
                                // Only fields whose Intrnl equals BusTyp.Normal and whose column
                                // is visible are flagged, so changes to hidden or non-normal
                                // fields leave no mark.
                                if (FldInf.Intrnl == (int)BusTyp.Normal)
                                {
                                    if (grid.GetColumnVisible(colNum))
                                    {
                                        // The grid flags its current cell, so Row and Col must
                                        // point at the target cell before
                                        // CurrentCellHasChangeHistory is set.
                                        grid.Row = row;
                                        grid.Col = colNum;
                                        grid.CurrentCellHasChangeHistory = true;
                                    }
                                }
                            }
                        }
                    }
                    // After flagging, the current cell is left at (1,1) regardless of where it was
                    // before the call.
                    grid.Row = 1;
                    grid.Col = 1;
                    grid.Redraw = true;
                }
            }
        }

        /// <summary>
        /// Undoes SetHistoryFlagForControls across the whole form. Each of the four single-value
        /// control types is reset only when its flag is set, and every MBGrid found has
        /// ClearChangeHistory called whether or not it showed any history.
        /// </summary>
        public static void ClearHistoryIndicatorsForControls(Form form)
        {
            List<Control> nestedChildControls = new List<Control>();
            ControlArrays.GetNestedChildControls(form, nestedChildControls);

            foreach (Control control in nestedChildControls)
            {
                if (control is VbxTextBox && ((VbxTextBox)control).HasChangeHistory) ((VbxTextBox)control).HasChangeHistory=false;
                if (control is WpfTextBox && ((WpfTextBox)control).HasChangeHistory) ((WpfTextBox)control).HasChangeHistory=false;
                if (control is VbxComboBox && ((VbxComboBox)control).HasChangeHistory) ((VbxComboBox)control).HasChangeHistory=false;
                if (control is VbxCheckBox && ((VbxCheckBox)control).HasChangeHistory) ((VbxCheckBox)control).HasChangeHistory=false;
                if (control is MBGrid) ((MBGrid)control).ClearChangeHistory();
            }
        }

        /// <summary>
        /// Highlights each control and leaf menu item whose 13-character identifier has at least
        /// one security group. It only turns markers on, so a control already flagged stays flagged
        /// even if its groups are gone. ClearSecurityIndicators and UpdateSecurityIndicator are the
        /// paths that remove them.
        /// </summary>
        public static void SetSecurityIndicators(Form form, MenuStrip menuStrip)
        {
            List<Control> nestedChildControls = new List<Control>();
            ControlArrays.GetNestedChildControls(form, nestedChildControls);

            // One connection serves every lookup in the walk and is disposed when the using block
            // ends, including when a lookup throws.
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                //Check for security and apply indicators
                foreach (Control control in nestedChildControls)
                {
                    if (control is VbxTextBox)
                    {
                        VbxTextBox vbxTextBox = (VbxTextBox)control;
                        // For a 13-character DataField, characters 0–5 are passed as the first
                        // argument and characters 7–12 as the second, with character 6 skipped.
                        // Any other length is never looked up, so the control keeps its current
                        // HasSecurity value.
                        if (vbxTextBox.DataField.Length == 13) //field name plus 3 for table prefix plus 1 for '.' plus 3 for next table relationship
                        {
                            if (Security.GetSecurityGroupsForField(connection, vbxTextBox.DataField.Substring(0, 6), vbxTextBox.DataField.Substring(7)).Count > 0) vbxTextBox.HasSecurity = true;
                        }
                    } else if (control is WpfTextBox)
                    {
                        WpfTextBox wpfTextBox = (WpfTextBox)control;
                        if (wpfTextBox.DataField.Length == 13) //field name plus 3 for table prefix plus 1 for '.' plus 3 for next table relationship
                        {
                            if (Security.GetSecurityGroupsForField(connection, wpfTextBox.DataField.Substring(0, 6), wpfTextBox.DataField.Substring(7)).Count > 0) wpfTextBox.HasSecurity = true;
                        }
                    } else if (control is VbxComboBox)
                    {
                        VbxComboBox vbxComboBox = (VbxComboBox)control;
                        if (vbxComboBox.DataField.Length == 13) //field name plus 3 for table prefix plus 1 for '.' plus 3 for next table relationship
                        {
                            if (Security.GetSecurityGroupsForField(connection, vbxComboBox.DataField.Substring(0, 6), vbxComboBox.DataField.Substring(7)).Count > 0) vbxComboBox.HasSecurity = true;
                        }
                    } else if (control is VbxCheckBox)
                    {
                        VbxCheckBox vbxCheckBox = (VbxCheckBox)control;
                        if (vbxCheckBox.DataField.Length == 13) //field name plus 3 for table prefix plus 1 for '.' plus 3 for next table relationship
                        {
                            if (Security.GetSecurityGroupsForField(connection, vbxCheckBox.DataField.Substring(0, 6), vbxCheckBox.DataField.Substring(7)).Count > 0) vbxCheckBox.HasSecurity = true;
                        }
                    } else if (control is Button)
                    {
                        //Buttons provide access and should always be on the form. We show security indicator to make them stand out
                        Button button = (Button)control;
                        // Buttons carry their identifier in Tag rather than DataField, and a null
                        // Tag or one of another length leaves the button untouched. Instead of a
                        // flag, a matching button gets the shared security background and
                        // foreground colours.
                        if (button.Tag != null && button.Tag.ToString().Length == 13)
                        {
                            if (Security.GetSecurityGroupsForField(connection, button.Tag.ToString().Substring(0, 6), button.Tag.ToString().Substring(7)).Count > 0)
                            {
                                button.BackColor = GlobalConstants.BackColorForControlsWithSecurity;
                                button.ForeColor = GlobalConstants.ForeColorForControlsWithSecurity;
                            }
                        }
                    } else if (control is MBGrid)
                    {
                        MBGrid grid = (MBGrid)control;
                        // The grid's Tag must be set. It is read as a comma-separated list of
                        // field names, one per grid column starting at column 0.
                        string gridColNames = grid.Tag.ToString();
                        List<int> cols = new List<int>();
                        int currCol = 0;
                        while (gridColNames.Length > 0)
                        {
                            // The loop relies on Str_Nxt_Stx shortening gridColNames through the
                            // ref argument on each call; the loop ends once the string is empty.
                            string fullyQualifiedColName = MBString.Str_Nxt_Stx(ref gridColNames, ",");
                            if (fullyQualifiedColName.Length == 13) //field name plus 3 for table prefix plus 1 for '.' plus 3 for next table relationship
                            {
                                if (Security.GetSecurityGroupsForField(connection, fullyQualifiedColName.Substring(0, 6), fullyQualifiedColName.Substring(7)).Count > 0)
                                {
                                    cols.Add(currCol);
                                }
                            }
                            // currCol advances for every entry, matched or not, so the indexes in
                            // cols are positions in the Tag list. For example, with three entries
                            // where only the third is a secured 13-character name, cols is {2}.
                            ++currCol;
                        }
                        // Indicators are added on top of any existing ones, with no clearing step,
                        // unlike UpdateSecurityIndicator.
                        grid.SetGridColumnSecurityIndicators(cols);
                    }
                }

                //Handle menus and menu items
                if (menuStrip != null)
                {
                    //Check for xtra security and apply indicators
                    foreach (ToolStripMenuItem menuItem in menuStrip.Items)
                    {
                        // The foreach casts each top-level item to ToolStripMenuItem. The
                        // top-level items themselves are never coloured, only their descendants.
                        SetSecurityIndicatorsForMenu(connection, menuItem);
                    }
                }
            }
        }

        /// <summary>
        /// An item with children is descended into and is not coloured itself. A childless
        /// ToolStripMenuItem with a 13-character Tag is coloured when it has security groups.
        /// Separators and other non-menu items are skipped, and no colours are reset when groups
        /// are absent.
        /// </summary>
        private static void SetSecurityIndicatorsForMenu(NorveTor.SQL.Connection connection, ToolStripMenuItem menuItem)
        {
            //Loop through all the menu items checking and processing submenus
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        SetSecurityIndicatorsForMenu(connection, (ToolStripMenuItem)menuItem.DropDownItems[i]);
                    } else
                    {
                        //Main menu item, apply tag for lookup
                        if (menuItem.DropDownItems[i].Tag != null && menuItem.DropDownItems[i].Tag.ToString().Length == 13)
                        {
                            if (Security.GetSecurityGroupsForField(connection, menuItem.DropDownItems[i].Tag.ToString().Substring(0, 6), menuItem.DropDownItems[i].Tag.ToString().Substring(7)).Count > 0)
                            {
                                menuItem.DropDownItems[i].BackColor = GlobalConstants.BackColorForControlsWithSecurity;
                                menuItem.DropDownItems[i].ForeColor = GlobalConstants.ForeColorForControlsWithSecurity;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes one control's marker in both directions by assigning the result of the group
        /// check, not only setting it true. Other types, including Button, fall through unchanged
        /// after the connection is opened and closed.
        /// </summary>
        public static void UpdateSecurityIndicator(Control control)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                //Check for security and apply indicators
                if (control is VbxTextBox)
                {
                    VbxTextBox vbxTextBox = (VbxTextBox)control;
                    if (vbxTextBox.DataField.Length == 13) //field name plus 3 for table prefix plus 1 for '.' plus 3 for next table relationship
                    {
                        // Assigning the comparison clears HasSecurity when the field no longer has
                        // groups. A DataField that is not 13 characters long keeps its previous
                        // value.
                        vbxTextBox.HasSecurity = Security.GetSecurityGroupsForField(connection, vbxTextBox.DataField.Substring(0, 6), vbxTextBox.DataField.Substring(7)).Count > 0;
                    }
                    return;
                } else if (control is WpfTextBox)
                {
                    WpfTextBox wpfTextBox = (WpfTextBox)control;
                    if (wpfTextBox.DataField.Length == 13) //field name plus 3 for table prefix plus 1 for '.' plus 3 for next table relationship
                    {
                        wpfTextBox.HasSecurity = Security.GetSecurityGroupsForField(connection, wpfTextBox.DataField.Substring(0, 6), wpfTextBox.DataField.Substring(7)).Count > 0;
                    }
                    return;
                }
                else if (control is VbxComboBox)
                {
                    VbxComboBox vbxComboBox = (VbxComboBox)control;
                    if (vbxComboBox.DataField.Length == 13) //field name plus 3 for table prefix plus 1 for '.' plus 3 for next table relationship
                    {
                        vbxComboBox.HasSecurity = Security.GetSecurityGroupsForField(connection, vbxComboBox.DataField.Substring(0, 6), vbxComboBox.DataField.Substring(7)).Count > 0;
                    }
                    return;
                }
                else if (control is VbxCheckBox)
                {
                    VbxCheckBox vbxCheckBox = (VbxCheckBox)control;
                    if (vbxCheckBox.DataField.Length == 13) //field name plus 3 for table prefix plus 1 for '.' plus 3 for next table relationship
                    {
                        vbxCheckBox.HasSecurity = Security.GetSecurityGroupsForField(connection, vbxCheckBox.DataField.Substring(0, 6), vbxCheckBox.DataField.Substring(7)).Count > 0;
                    }
                    return;
                }
                else if (control is MBGrid)
                {
                    MBGrid grid = (MBGrid)control;
                    string gridColNames = grid.Tag.ToString();
                    List<int> cols = new List<int>();
                    int currCol = 0;
                    while (gridColNames.Length > 0)
                    {
                        string fullyQualifiedColName = MBString.Str_Nxt_Stx(ref gridColNames, ",");
                        if (fullyQualifiedColName.Length == 13) //field name plus 3 for table prefix plus 1 for '.' plus 3 for next table relationship
                        {
                            if (Security.GetSecurityGroupsForField(connection, fullyQualifiedColName.Substring(0, 6), fullyQualifiedColName.Substring(7)).Count > 0)
                            {
                                cols.Add(currCol);
                            }
                        }
                        ++currCol;
                    }
                    // Existing column indicators are cleared before the new set is applied, so
                    // columns that lost their groups are unmarked. Redraw is held off across the
                    // clear-and-set pair.
                    grid.Redraw = false;
                    grid.ClearGridColumnSecurityIndicators();
                    grid.SetGridColumnSecurityIndicators(cols);
                    grid.Redraw = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Recolours the direct items of one drop-down menu, then every Button on the form, in both
        /// directions. Secured identifiers get the security colours and the rest go back to the
        /// system Control and ControlText colours. Submenus nested inside the drop-down are not
        /// walked.
        /// </summary>
        public static void UpdateSecurityIndicatorForMenuItem(Form form, ToolStripDropDownMenu dropDownMenu)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                //Check for xtra security and apply indicators
                foreach (ToolStripItem menuItem in dropDownMenu.Items)
                {
                    // Separators and other non-menu items in the drop-down are skipped.
                    if (!(menuItem is ToolStripMenuItem))
                    {
                        continue;
                    }

                    // Items whose Tag is null or not 13 characters long keep whatever colours they
                    // already have.
                    if (menuItem.Tag != null && menuItem.Tag.ToString().Length == 13)
                    {
                        if (Security.GetSecurityGroupsForField(connection, menuItem.Tag.ToString().Substring(0, 6), menuItem.Tag.ToString().Substring(7)).Count > 0)
                        {
                            menuItem.BackColor = GlobalConstants.BackColorForControlsWithSecurity;
                            menuItem.ForeColor = GlobalConstants.ForeColorForControlsWithSecurity;
                        }
                        else
                        {
                            menuItem.BackColor = System.Drawing.SystemColors.Control;
                            menuItem.ForeColor = System.Drawing.SystemColors.ControlText;
                        }
                    }
                }

                //Search other buttons which may be controlling hidden menuItems
                List<Control> nestedChildControls = new List<Control>();
                // Buttons are rechecked too, because some stand in for menu items that are hidden,
                // and their Tag uses the same 13-character form.
                ControlArrays.GetNestedChildControls(form, nestedChildControls);
                foreach (Control control in nestedChildControls)
                {
                    if (control is Button)
                    {
                        if (control.Tag != null && control.Tag.ToString().Length == 13)
                        {
                            if (Security.GetSecurityGroupsForField(connection, control.Tag.ToString().Substring(0, 6), control.Tag.ToString().Substring(7)).Count > 0)
                            {
                                control.BackColor = GlobalConstants.BackColorForControlsWithSecurity;
                                control.ForeColor = GlobalConstants.ForeColorForControlsWithSecurity;
                            }
                            else
                            {
                                // Setting UseVisualStyleBackColor after restoring the colours
                                // gives the button back its themed background instead of a flat
                                // Control fill.
                                control.BackColor = System.Drawing.SystemColors.Control;
                                control.ForeColor = System.Drawing.SystemColors.ControlText;
                                ((Button)control).UseVisualStyleBackColor = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns every security marker on the form off without touching the database. It resets
        /// flags on the four single-value control types, colours on buttons with 13-character Tags,
        /// column indicators on every MBGrid, and colours on all menu descendants when a menu strip
        /// is given.
        /// </summary>
        public static void ClearSecurityIndicators(Form form, MenuStrip menuStrip)
        {
            List<Control> nestedChildControls = new List<Control>();
            ControlArrays.GetNestedChildControls(form, nestedChildControls);

            foreach (Control control in nestedChildControls)
            {
                if (control is VbxTextBox)
                {
                    if (((VbxTextBox)control).HasSecurity) ((VbxTextBox)control).HasSecurity = false;
                }
                else if (control is WpfTextBox)
                {
                    if (((WpfTextBox)control).HasSecurity) ((WpfTextBox)control).HasSecurity = false;
                }
                else if (control is VbxComboBox)
                {
                    if (((VbxComboBox)control).HasSecurity) ((VbxComboBox)control).HasSecurity = false;
                }
                else if (control is VbxCheckBox)
                {
                    if (((VbxCheckBox)control).HasSecurity) ((VbxCheckBox)control).HasSecurity = false;
                }
                else if (control is Button)
                {
                    // Buttons without a 13-character Tag keep their colours, so buttons styled for
                    // other reasons are not repainted.
                    if (control.Tag != null && control.Tag.ToString().Length == 13)
                    {
                        //If it has a tag it is a menu item and we only want this for buttons on the form that control hidden menuItems
                        control.BackColor = System.Drawing.SystemColors.Control;
                        control.ForeColor = System.Drawing.SystemColors.ControlText;
                        ((Button)control).UseVisualStyleBackColor = true;
                    }
                }
                else if (control is MBGrid)
                {
                    MBGrid grid = (MBGrid)control;
                    grid.ClearGridColumnSecurityIndicators();
                }
            }
            if (menuStrip != null)
            {
                // As in SetSecurityIndicators, only the drop-down descendants of top-level items
                // are reset, not the top-level items themselves.
                foreach (ToolStripMenuItem menuItem in menuStrip.Items)
                {
                    ClearSecurityIndicatorsForMenu(menuItem);
                }
            }
        }

        /// <summary>
        /// Resets every ToolStripMenuItem at every depth to the system colours, whatever its Tag. A
        /// parent is reset before its children are descended into.
        /// </summary>
        private static void ClearSecurityIndicatorsForMenu(ToolStripMenuItem menuItem)
        {
            //Loop through all the menu items
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    // BackColor and ForeColor are reset to the system colors.
                    menuItem.DropDownItems[i].BackColor = System.Drawing.SystemColors.Control;
                    menuItem.DropDownItems[i].ForeColor = System.Drawing.SystemColors.ControlText;
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        ClearSecurityIndicatorsForMenu((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses an image by the item's Name in upper case, so "mnu_save" and "Mnu_Save" both
        /// match MNU_SAVE. Only ToolStripMenuItem instances are handled; unlisted names and other
        /// item types keep their current image. Some names share an image, for example MNU_APT and
        /// MNU_NOTES.
        /// </summary>
        private static void AddIconToMenuItem(ToolStripItem menuItem)
        {
            if (menuItem is ToolStripMenuItem)
            {
                switch (menuItem.Name.ToUpper())
                {
                    case "MNU_SAVE":
                        menuItem.Image = Resources.Save;
                        break;
                    case "MNU_NEW":
                        menuItem.Image = Resources.New;
                        break;
                    case "MNU_RECALL":
                        menuItem.Image = Resources.Recall;
                        break;
                    case "MNU_FIND":
                        menuItem.Image = Resources.Find;
                        break;
                    case "MNU_PRINT":
                        menuItem.Image = Resources.Print;
                        break;
                    case "MNU_DELETE":
                        menuItem.Image = Resources.Cut;
                        break;
                    case "MNU_COPY":
                        menuItem.Image = Resources.Copy;
                        break;
                    case "MNU_PASTE":
                        menuItem.Image = Resources.Paste;
                        break;
                    case "MNU_APT":
                        menuItem.Image = Resources.Note_Empty;
                        break;
                    case "MNU_NOTES":
                        menuItem.Image = Resources.Note_Empty;
                        break;
                    case "MNU_ATTACHMENTS":
                        menuItem.Image = Resources.Attachment_Empty;
                        break;
                    case "MNU_CONTEXT":
                        menuItem.Image = Resources.Help_Small;
                        break;
                    case "MNU_AUTOCOST":
                        menuItem.Image = Resources.SaveAutoCost;
                        break;
                    case "MNU_UNDO":
                        menuItem.Image = Resources.Undo;
                        break;
                    case "MNU_REFRESHGRID":
                        menuItem.Image = Resources.Refresh_Blue;
                        break;
                    case "MNU_OPEN":
                        menuItem.Image = Resources.Open;
                        break;
                    case "MNU_ABOUTWND":
                        menuItem.Image = Resources.Help_Small;
                        break;
                    default:
                        break;
                }
            }
        }

        public static bool DefaultFormPostionExists(Form FormX)
        {
            bool boolExists = false;
            string strFormID;

            strFormID = (FormX.Text.Replace(" ", ""));
            strFormID = (FormX.Text.Replace("-", ""));

            // The answer comes entirely from the string overload, which does the database lookup.
            boolExists = DefaultFormPostionExists(strFormID);

            return boolExists;
        }

        /********************************************************************************
        *
        *   FormManager.DefaultFormPostionExists 
        *
        *   Description :
        *   This function check to see if a default position exists
        *
        *   Inputs :
        *   
        *   formID : defaultposition ID
        *
        *******************************************************************************/
        public static bool DefaultFormPostionExists(string formID)
        {
            bool boolExists = false;

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string strSQL = string.Empty;
                string strData = string.Empty;
                string strKey = string.Empty;
                string strFormId = string.Empty;

                try
                {
                    strFormId = formID;

                    // Everything from the first '|' onward is dropped and trailing spaces are
                    // trimmed, so "Orders | 12" becomes "Orders".
                    if (strFormId.Contains("|"))
                    {
                        strFormId = strFormId.Substring(0, strFormId.IndexOf("|")).TrimEnd();
                    }

                    strKey = (strFormId.Substring(0, Math.Min(strFormId.Length, 25)) + "-" + GlobalConstants.CurUsr).Substring(0, Math.Min((strFormId.Substring(0, Math.Min(strFormId.Length, 25)) + "-" + GlobalConstants.CurUsr).Length, 150)); // (pre-existing bug) Occasionally generated index out of range errors in production environment for unclear reason so added Min function calls to be safe
                    // The key is the first 25 characters of the trimmed ID, a '-', then
                    // GlobalConstants.CurUsr, capped at 150 characters and then padded to 150
                    // before the lookup.
                    strKey = MBString.Str_Pad_Wrd(strKey, 150, false);

                    // A saved position counts as existing when the MscTbl row whose DtaLin matches
                    // strKey has a non-empty dtanme value.
                    strData = MiddleMan.GetField(connection, "MscTbl", "DtaLin", strKey, "dtanme");

                    if (string.IsNullOrEmpty(strData))
                    {
                        // The fallback key is built from formID as passed, not the '|'-trimmed
                        // copy. It takes the first 10 characters, '-' and the user, capped at 30
                        // and padded to 150; for "Orders | 12" it starts "Orders | 1-".
                        strKey = (formID.Substring(0, Math.Min(formID.Length, 10)) + "-" + GlobalConstants.CurUsr).Substring(0, Math.Min((formID.Substring(0, Math.Min(formID.Length, 10)) + "-" + GlobalConstants.CurUsr).Length, 30)); // (pre-existing bug) Occasionally generated index out of range errors in production environment for unclear reason so added Min function calls to be safe
                        strKey = MBString.Str_Pad_Wrd(strKey, 150, false);

                        strData = MiddleMan.GetField(connection, "MscTbl", "DtaLin", strKey, "dtanme");
                    }

                    //there is position information
                    boolExists = strData.Length > 0;
                }
                catch (Exception exc)
                {
                    // Any exception during the lookups is logged, and the method returns false
                    // because boolExists keeps its initial value.
                    Log.Exception(exc);
                }
            }

            return boolExists;
        }

        ///<summary>
        ///Determines if a form is fully visible on a users window
        ///</summary>
        public static bool IsFormFullyVisible(Form f)
        {
            // Screen.FromControl returns the screen holding the largest part of the form, and all
            // four corners must then lie on that same screen.
            Screen formsScreen = Screen.FromControl(f);

            // A form that spills onto a second monitor counts as not fully visible, even if that
            // monitor shows the rest of it.
            return
                IsPointVisibleOnAScreen(new Point(f.Left, f.Top), formsScreen) &&
                IsPointVisibleOnAScreen(new Point(f.Right, f.Top), formsScreen) &&
                IsPointVisibleOnAScreen(new Point(f.Left, f.Bottom), formsScreen) &&
                IsPointVisibleOnAScreen(new Point(f.Right, f.Bottom), formsScreen);
        }

        /// <summary>
        /// Finds formsScreen in Screen.AllScreens by hash code and tests the point against its full
        /// Bounds with strict comparisons, so a point exactly on an edge fails. With bounds from
        /// (0,0) to (1920,1080), a form at Left 0, or one whose Right is 1920, does not count as
        /// fully visible.
        /// </summary>
        private static bool IsPointVisibleOnAScreen(Point p, Screen formsScreen)
        {
            foreach (Screen s in Screen.AllScreens)
            {
                if (s.GetHashCode() == formsScreen.GetHashCode())
                {
                    if (p.X < s.Bounds.Right)
                    {
                        if (p.X > s.Bounds.Left)
                        {
                            if (p.Y > s.Bounds.Top)
                            {
                                if (p.Y < s.Bounds.Bottom)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks only the vertical extent of the form; the X coordinate passed is always 0 and is
        /// ignored by the helper.
        /// </summary>
        public static bool IsHeightFullyVisible(Form f)
        {
            Screen formsScreen = Screen.FromControl(f);

            return
                IsHeightVisibleOnAScreen(new Point(0, f.Top), formsScreen) &&
                IsHeightVisibleOnAScreen(new Point(0, f.Bottom), formsScreen);
        }

        /// <summary>
        /// Uses the screen's WorkingArea, which leaves out taskbars, again with strict comparisons.
        /// With a working area from Y 0 to Bottom 1040, a form with Bottom 1050 fails, and so does
        /// one with Top exactly 0.
        /// </summary>
        private static bool IsHeightVisibleOnAScreen(Point p, Screen formsScreen)
        {
            foreach (Screen s in Screen.AllScreens)
            {
                if (s.GetHashCode() == formsScreen.GetHashCode())
                {
                    Rectangle bounds = s.WorkingArea;
                    if (p.Y > bounds.Y && p.Y < bounds.Bottom)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Starts from the field length and changes only character ("C") fields. FldNme usrdf1,
        /// alpnum, or a description containing "Serial" gives 20, even for shorter fields; a
        /// description containing "Email" gives 50. Other descriptions, except exactly
        /// "Description" and "Part Name", are capped at 30. For example, a length-60 field
        /// described "Address" gets 30, while one described "Description" stays 60.
        /// </summary>
        public static int GetDefaultColumnWidth(SMB.DataAccess.MiddleMan.FldPrp FldInf)
        {
            int newWidth = FldInf.FldLen;

            if (FldInf.FldTyp == "C")
            {
                if ((FldInf.FldNme == "usrdf1") || (FldInf.FldNme == "alpnum") || (FldInf.FldDsc.Contains("Serial")))
                {
                    newWidth = 20;
                }
                else if ((FldInf.FldDsc.Contains("Email")))
                {
                    newWidth = 50;
                }
                else if ((FldInf.FldDsc != "Description") && (FldInf.FldDsc != "Part Name"))
                {
                    newWidth = Math.Min(FldInf.FldLen, 30);
                }
            }

            return newWidth;
        }

    }
}
