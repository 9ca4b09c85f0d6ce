using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.CrystalReportsExtender;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.Replication;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.MasterBuilder.Arrears;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.UIManagement
{
    internal partial class FormManager
    {
        /// <summary>
        /// Looks up the form's field named mbToolBar1. A form without it is skipped with nothing
        /// shown.
        /// </summary>
        public static void Frm_Load_Attachment_Button(bool hasAttachments, Form FormX)
        {
            MBToolBar mbToolBar1;
            mbToolBar1 = TypeResolver.GetReflectedFieldFromForm<MBToolBar>(FormX, "mbToolBar1");

            if (mbToolBar1 != null)
            {
                if (hasAttachments)
                {
                    mbToolBar1.SetAttachmentsImage(true);
                }
                else
                {
                    mbToolBar1.SetAttachmentsImage(false);
                }
            }
        }

        /// <summary>
        /// Lists active card issuer accounts as "number - name". Rows whose number is not positive
        /// are skipped, and an empty result leaves the combo empty.
        /// </summary>
        public static void PopulateCardIssuerCombo(VbxComboBox cmbCardIssuer)
        {
            cmbCardIssuer.Items.Clear();

            string fieldsToSelect = "lgract.recnum,lgract.lngnme";
            string mySqlStmt = "Select " + fieldsToSelect + " From lgract where lgract.iscrcd = 1 And lgract.inactv = 0 ORDER BY  lgract.recnum";

            string[] splitRecord = new string[3];

            RowData currentRow = DatabaseConnection.singleton.Database.ReadData(mySqlStmt);

            List<string> currentRecordList = currentRow.GetFieldData();

            foreach (string recordString in currentRecordList)
            {

                // Element 0 of the split record is not used; the number is at 1 and the name at 2,
                // matching the two selected fields.
                splitRecord = recordString.ConvertToStringArray();

                if (MBString.Str_Num_Val(splitRecord[1]) > 0)
                {
                    cmbCardIssuer.Items.Add(splitRecord[1] + " - " + splitRecord[2]);
                }

            }
        }

        /// <summary>
        /// A saved window point counts as visible only if some working area holds it. Working areas
        /// leave out the taskbar, so a point on the taskbar returns false.
        /// </summary>
        public static bool ThisPointIsOnAConnectedScreen(Point point)
        {
            // This is mostly used to determine if you had a second monitor in multiple
            // monitor extend mode and the second monitor was the primary monitor, which
            // enabled the dual-monitor virtual screen but now you only have the same single
            // monitor that you had before (i.e. no extend mode) yet the software remembers
            // where you last located a dialog or window and that place was on the second
            // monitor. In other words: this returns false if you were previously running a
            // multiple monitor layout where you moved a window. and the setup remembered
            // where you were so it remembered the previous point, yet you've have since
            // gone to a single monitor and the second monitor is no longer connected.

            bool retVal = false;

            for (int i = 0; i < Screen.AllScreens.Length; i++)
            {
                if (Screen.AllScreens[i].WorkingArea.Contains(point))
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// An account of zero or less shows a message and leaves the combo cleared.
        /// </summary>
        public static void PopulateCreditCardCombo(VbxComboBox cmbCreditCard, decimal cardIssuerAccount)
        {
            cmbCreditCard.Items.Clear();
            if (cardIssuerAccount > 0)
            {
                string fieldsToSelect = "lgrsub.recnum,lgrsub.lngnme";
                // The account number is placed straight into the SQL text; being a decimal, it can
                // only add digits and a sign.
                string mySqlStmt = "Select " + fieldsToSelect + " From lgrsub where lgrsub.ctract = " + cardIssuerAccount.ToString() + " And lgrsub.inactv = 0 ORDER BY  lgrsub.recnum";

                string[] splitRecord = new string[3];

                RowData currentRow = DatabaseConnection.singleton.Database.ReadData(mySqlStmt);

                List<string> currentRecordList = currentRow.GetFieldData();

                foreach (string recordString in currentRecordList)
                {
                    splitRecord = recordString.ConvertToStringArray();

                    if (MBString.Str_Num_Val(splitRecord[1]) > 0)
                    {
                        cmbCreditCard.Items.Add(splitRecord[1] + " - " + splitRecord[2]);
                    }

                }

            }
            else
            {
                MBMessageBox.mbMsgBox("You need to select a card issuer.");
            }
        }

        public static void TransactionQATest(string processDescription)
        {
            // Used to test process when losing the connection to the network
            // as the process is running. This method is for QA testing purposes only.

            MBMessageBox.mbMsgBox("To test transaction processing while " + processDescription + ", disconnect from the SQL Server installed on the network now.");
        }

        public static void Frm_Frm_Lod_Lite(Form form)
        {
            FormManager.Frm_Frm_Lod_Lite(form, false, true);
        }
        public static void Frm_Frm_Lod_Lite(Form form, bool isFormManagingFonts)
        {
            FormManager.Frm_Frm_Lod_Lite(form, isFormManagingFonts, true);
        }
        /// <summary>
        /// The form font is set before the child loop because each child copies its font from its
        /// form when isFormManagingFonts is false. The form is enlarged before its children are
        /// moved, and children are then scaled one at a time.
        /// </summary>
        public static void Frm_Frm_Lod_Lite(Form form, bool isFormManagingFonts, bool includeCompanyNameInTitle)
        {
            // If the caller manages the font/color on a per control basis, we don't want to
            // override the settings here.  Otherwise we set all the control with the standard
            // font and color values to the consistent standards decided.
            FormManager.SetStandardControlProperties(form);

            FormManager.DpiDisplayAdjustment(form);

            List<Control> controlList = new List<Control>();
            // Nested children are collected first, so containers and their contents are all scaled
            // in the loop below.
            ControlArrays.GetNestedChildControls(form, controlList);
            foreach (Control control in controlList)
            {
                FormManager.SetStandardControlProperties(control, isFormManagingFonts);
                FormManager.DpiDisplayAdjustment(control);
            }
        }

        /// <summary>
        /// A user control takes the standard font and, at a factor other than 1.0, scales its own
        /// size before its children.
        /// </summary>
        public static void Frm_Frm_Lod_Lite(UserControl guy)
        {
            guy.Font = GlobalConstants.FormFont;

            if (GlobalConstants.dpiFactor != 1.0)
            {
                guy.Size = new Size((int)(guy.Width * GlobalConstants.dpiFactor), (int)(guy.Height * GlobalConstants.dpiFactor));
            }

            List<Control> controlList = new List<Control>();
            ControlArrays.GetNestedChildControls(guy, controlList);
            foreach (Control control in controlList)
            {
                FormManager.SetStandardControlProperties(control, false);
                FormManager.DpiDisplayAdjustment(control);
            }
        }

        /// <summary>
        /// Sets only fonts and colours; no DPI scaling happens here.
        /// </summary>
        public static void SetStandardControlProperties(Form form, List<Control> controlList, bool isFormManagingFonts)
        {
            form.Font = GlobalConstants.FormFont;

            foreach (Control control in controlList)
            {
                FormManager.SetStandardControlProperties(control, isFormManagingFonts);
            }

        }
        /// <summary>
        /// Only non-AutoSize labels with right-aligned text are grown, never shrunk, to the
        /// measured text height plus 1 pixel.
        /// </summary>
        private static void SetLabelAppropriateHeight(Control control)
        {
            // This method can become more elaborate (e.g. based on TextAlign) if needed.

            if ((control != null) && (control is Label))
            {
                Label lbl = (Label)control;
                if (!lbl.AutoSize)
                {
                    if (lbl.TextAlign == ContentAlignment.TopRight ||
                        lbl.TextAlign == ContentAlignment.MiddleRight ||
                        lbl.TextAlign == ContentAlignment.BottomRight)
                    {
                        using (Graphics g = control.CreateGraphics())
                        {
                            SizeF size = g.MeasureString(control.Text, control.Font, 0, StringFormat.GenericTypographic);

                            // Allow for extra character height for descenders.
                            if (control.Height < (int)size.Height + 1)
                            {
                                control.Height = (int)size.Height + 1;
                            }
                        }
                    }
                }
            }
        }



        public static void DpiDisplayAdjustment(Form form, List<Control> controlList)
        {
            // A factor of exactly 1.0 skips all scaling. Any other factor scales the form and
            // every control in the list once, so calling this twice on one form scales it twice.
            if (GlobalConstants.dpiFactor != 1.0)
            {
                // Reference: https://docs.microsoft.com/en-us/dotnet/framework/winforms/advanced/how-to-dock-and-anchor-windows-forms-controls
                // Scenario:    Anchor to both Top and Bottom while Bottom is fixed

                // Part 1: To ensure proper coordination, any controls that change height during set up must
                //          be changed and saved before any DPI adjustments
                // none for now

                // Part 2: Create lists of controls that must be bottom or right anchored after resizing of the form

                Dictionary<Control, Double> bottomAnchors = new Dictionary<Control, Double>();
                Dictionary<Control, Double> rightAnchors = new Dictionary<Control, Double>();
                double formFactor = GlobalConstants.dpiFactor;

                // First pass records each stretching grid, tab, checked list or multiline box's
                // bottom, and each right-only anchored control's right edge, as a fraction of the
                // parent's client size, before anything is scaled.
                foreach (Control control in controlList)
                {
                    // Only these control types get a bottom fraction; a control of another type
                    // anchored top and bottom is left to the anchoring in Part 4.
                    if (control is MBGrid || control is TabControl || control is CheckedListBox || ((control is VbxTextBox) && ((VbxTextBox)control).Multiline))
                    {
                        bool isTopAnchored = (AnchorStyles.Top == (control.Anchor & AnchorStyles.Top));
                        bool isBottomAnchored = (AnchorStyles.Bottom == (control.Anchor & AnchorStyles.Bottom));

                        // If the control is anchored to the top and bottom, we need to provide for the possibility that the form will be resized
                        // To save the proper value for bottom and right we must determine the proportion
                        // by which the bottom or right is adjusted.
                        if (isTopAnchored && isBottomAnchored)
                        {
                            // Example: Top 20 + Height 180 in a 400 high parent gives 0.5, so
                            // after scaling the bottom is put back at half the new client height.
                            int bottomStraight = control.Top + control.Height;
                            // A parent with a client height of zero gives an infinite or NaN
                            // fraction here.
                            int parentHeight = control.Parent.ClientRectangle.Height;
                            double adjustment = bottomStraight / (double)parentHeight;

                            // Add the control and the adjustment to the dictionary
                            bottomAnchors.Add(control, adjustment);
                        }
                    }
                    else
                    {
                        bool isLeftAnchored = (AnchorStyles.Left == (control.Anchor & AnchorStyles.Left));
                        bool isRightAnchored = (AnchorStyles.Right == (control.Anchor & AnchorStyles.Right));

                        // Same as TOP&BOTTOM, but for right
                        if (isRightAnchored && !isLeftAnchored)
                        {
                            int rightStraight = control.Left + control.Width;
                            int parentWidth = control.Parent.ClientRectangle.Width;
                            double adjustment = rightStraight / (double)parentWidth;

                            // Add the control and the adjustment to the dictionary
                            rightAnchors.Add(control, adjustment);
                        }

                        // Since all image size checks are currently in this loop, it is included here.
                        // if this section begins to house more code, it could be separated into a subroutine.
                        if ((control is Button) && (((Button)control).Image != null))
                        {
                            Button bb = (Button)control;
                            // Only 16 x 16 button images are enlarged, for example to 24 x 24 at
                            // factor 1.5; other sizes are kept as they are.
                            if (bb.Image.Size == new Size(16, 16))
                            {
                                bb.Image = new Bitmap(bb.Image, (int)(16 * GlobalConstants.dpiFactor), (int)(16 * GlobalConstants.dpiFactor));
                            }
                        }
                    }
                }

                // Part 3: Update form size

                form.Size = new System.Drawing.Size((int)(form.Width * formFactor), (int)(form.Height * formFactor));

                // Part 4: Update control locations & size

                foreach (Control control in controlList)
                {
                    bool isRightAnchored = (AnchorStyles.Right == (control.Anchor & AnchorStyles.Right));
                    bool isLeftAnchored = (AnchorStyles.Left == (control.Anchor & AnchorStyles.Left));
                    bool isTopAnchored = (AnchorStyles.Top == (control.Anchor & AnchorStyles.Top));
                    bool isBottomAnchored = (AnchorStyles.Bottom == (control.Anchor & AnchorStyles.Bottom));
                    bool topWillResize = false;
                    bool leftWillResize = false;
                    bool widthWillResize = false;
                    bool heightWillResize = false;

                    // A zero width means no limit, so such a limit is left alone; a limit with a
                    // width but zero height still scales to zero height.
                    if (control.MinimumSize.Width > 0)
                    {
                        control.MinimumSize = new System.Drawing.Size((int)(control.MinimumSize.Width * formFactor), (int)(control.MinimumSize.Height * formFactor));
                    }
                    if (control.MaximumSize.Width > 0)
                    {
                        control.MaximumSize = new System.Drawing.Size((int)(control.MaximumSize.Width * formFactor), (int)(control.MaximumSize.Height * formFactor));
                    }

                    if (isRightAnchored && isLeftAnchored)
                    {
                        widthWillResize = true;
                    }
                    else if (isRightAnchored)
                    {
                        leftWillResize = true;
                    }

                    if (isTopAnchored && isBottomAnchored)
                    {
                        heightWillResize = true;
                    }
                    else if (isBottomAnchored)
                    {
                        topWillResize = true;
                    }

                    if (topWillResize)
                    {
                        // Bottom-only anchored: the top moves up by the height gained, keeping the
                        // bottom where anchoring put it. Example: Height 20 at factor 1.5 moves
                        // Top up by 10.
                        control.Top -= (int)(control.Height * formFactor) - control.Height;
                    }
                    else
                    {
                        control.Top = (int)(control.Top * formFactor);
                    }

                    if (leftWillResize)
                    {
                        // Right-only anchored: the left moves back by the width gained, keeping
                        // the right edge fixed.
                        control.Left -= (int)(control.Width * formFactor) - control.Width;
                    }
                    else
                    {
                        control.Left = (int)(control.Left * formFactor);
                    }

                    if (!widthWillResize)
                    {
                        control.Width = (int)(control.Width * formFactor);
                    }
                    else if (!leftWillResize)
                    {
                        // Left and right anchored: the width is cut by how far scaling moved the
                        // left edge. Example: Left 100 at factor 1.25 moves to 125, so 25 comes
                        // off the width. The else-if is always taken here, since a both-sides
                        // anchor never sets leftWillResize.
                        control.Width -= control.Left - (int)(control.Left / formFactor);
                    }

                    // Top and bottom anchored controls keep their height here; Part 5 sets it from
                    // the saved fraction.
                    if (!heightWillResize)
                    {
                        control.Height = (int)(control.Height * formFactor);
                    }

                    if (control is TabControl)
                    {
                        TabControl tc = (TabControl)control;
                        // Only the tab height is scaled; tab widths follow the text under
                        // TabSizeMode.Normal.
                        Size s = new Size(tc.ItemSize.Width, (int)(tc.ItemSize.Height * formFactor));
                        tc.ItemSize = s;
                    }
                }

                //  Part 5: Update the controls appropriately anchored to the bottom right

                //  Note that this section is not included as part of the loop above because we needed
                //  to know the absolute values for each control's size before we could do accurate
                //  updating of the dependent controls

                // Handle Right First

                foreach (KeyValuePair<Control, Double> eachPair in rightAnchors)
                {
                    Control control = eachPair.Key;
                    double adjustment = (double)eachPair.Value;

                    // Runs after all sizes are final, so the right edge lands at the saved
                    // fraction of the scaled parent width minus the control's new width.
                    control.Left = (int)(control.Parent.ClientRectangle.Width * adjustment) - control.Width;
                }

                // Now Handle Bottom

                foreach (KeyValuePair<Control, Double> eachPair in bottomAnchors)
                {
                    Control control = eachPair.Key;
                    double adjustment = (double)eachPair.Value;

                    // Bottom is set by height: the saved fraction of the parent's new client
                    // height, less the new Top.
                    control.Height = (int)(control.Parent.ClientRectangle.Height * adjustment) - control.Top;
                }
            }
        }

        /// <summary>
        /// Resizes only the form; its children are scaled one by one by the caller.
        /// </summary>
        private static void DpiDisplayAdjustment(Form form)
        {
            if (GlobalConstants.dpiFactor != 1.0)
            {
                form.Size = new System.Drawing.Size((int)(form.Width * GlobalConstants.dpiFactor), (int)(form.Height * GlobalConstants.dpiFactor));
            }
        }

        /// <summary>
        /// Scales one control by itself, with no bottom or right fraction step, so a top-and-bottom
        /// anchored control keeps its height and depends on anchoring alone.
        /// </summary>
        public static void DpiDisplayAdjustment(Control control)
        {
            if (GlobalConstants.dpiFactor != 1.0)
            {
                double formFactor = GlobalConstants.dpiFactor;
                bool isRightAnchored = (AnchorStyles.Right == (control.Anchor & AnchorStyles.Right));
                bool isLeftAnchored = (AnchorStyles.Left == (control.Anchor & AnchorStyles.Left));
                bool isTopAnchored = (AnchorStyles.Top == (control.Anchor & AnchorStyles.Top));
                bool isBottomAnchored = (AnchorStyles.Bottom == (control.Anchor & AnchorStyles.Bottom));
                bool topWillResize = false;
                bool leftWillResize = false;
                bool widthWillResize = false;
                bool heightWillResize = false;

                if (control.MinimumSize.Width > 0)
                {
                    control.MinimumSize = new System.Drawing.Size((int)(control.MinimumSize.Width * formFactor), (int)(control.MinimumSize.Height * formFactor));
                }
                if (control.MaximumSize.Width > 0)
                {
                    control.MaximumSize = new System.Drawing.Size((int)(control.MaximumSize.Width * formFactor), (int)(control.MaximumSize.Height * formFactor));
                }

                if (isRightAnchored && isLeftAnchored)
                {
                    widthWillResize = true;
                }
                else if (isRightAnchored)
                {
                    leftWillResize = true;
                }

                if (isTopAnchored && isBottomAnchored)
                {
                    heightWillResize = true;
                }
                else if (isBottomAnchored)
                {
                    topWillResize = true;
                }

                if (topWillResize)
                {
                    control.Top -= (int)(control.Height * formFactor) - control.Height;
                }
                else
                {
                    control.Top = (int)(control.Top * formFactor);
                }

                if (leftWillResize)
                {
                    control.Left -= (int)(control.Width * formFactor) - control.Width;
                }
                else
                {
                    control.Left = (int)(control.Left * formFactor);
                }

                if (!widthWillResize)
                {
                    control.Width = (int)(control.Width * formFactor);
                }
                else if (!leftWillResize)
                {
                    control.Width -= control.Left - (int)(control.Left / formFactor);
                }

                if (!heightWillResize)
                {
                    control.Height = (int)(control.Height * formFactor);
                }

                if (control is TabControl)
                {
                    TabControl tc = (TabControl)control;
                    Size s = new Size(tc.ItemSize.Width, (int)(tc.ItemSize.Height * formFactor));
                    tc.ItemSize = s;
                }

                if ((control is Button) && (((Button)control).Image != null))
                {
                    Button bb = (Button)control;
                    if (bb.Image.Size == new Size(16, 16))
                    {
                        // Images embedded with the compiling of the program are always 16 x 16.
                        // This image is big enough that we'll scale the user's experience to their display.
                        bb.Image = new Bitmap(bb.Image, (int)(16 * GlobalConstants.dpiFactor), (int)(16 * GlobalConstants.dpiFactor));
                    }
                }
            }
        }

        // does not cascade
        public static void SetStandardControlProperties(Form form)
        {
            form.Font = GlobalConstants.FormFont;
        }

        // cascades for labels
        public static void SetStandardControlProperties(Control control, bool isFormManagingFonts)
        {
            if (control is TabControl)
            {
                ((TabControl)control).SizeMode = TabSizeMode.Normal;
            }

            if (control is MenuStrip || control is StatusStrip)
            {
                control.Font = GlobalConstants.FormFont;
            }
            else if (!isFormManagingFonts)
            {
                // A control not yet placed on a form takes its parent's font; a control with no
                // form and no parent throws here.
                if (control.FindForm() != null)
                {
                    control.Font = control.FindForm().Font;
                } // we assume any control is going to be in a form eventually
                else
                {
                    control.Font = control.Parent.Font;
                }
            }

            // was VbxControl, then VbxElement
            if (control is CheckBox || control is RadioButton)
            {
                // Colours are only changed on controls that still have the default control
                // background, so colours set in the designer stay.
                if (control.BackColor == SystemColors.Control)
                {
                    // Depends on what the form background is for checkbox and radio button controls.
                    control.ForeColor = SystemColors.WindowText;
                }
            }
            else if (control is GroupBox)
            {
                if (control.BackColor == SystemColors.Control)
                { control.ForeColor = SystemColors.ControlText; }
            }
            else if (control is LinkLabel)
            {
                // new. just wanted to standardize them
                LinkLabel ll = (LinkLabel)control;
                ll.ActiveLinkColor = SystemColors.HotTrack;
                ll.DisabledLinkColor = SystemColors.HotTrack;
                ll.ForeColor = SystemColors.HotTrack;
                ll.LinkColor = SystemColors.HotTrack;
                ll.VisitedLinkColor = SystemColors.HotTrack;
                ll.LinkBehavior = LinkBehavior.HoverUnderline;
            }
            else if (control is Label)
            {
                if (control.BackColor == SystemColors.Control)										// Values obtained from Help | About while
                { control.ForeColor = SystemColors.WindowText; }									// using the gray-theme in Control Panel.CodePort.
                else if (control.BackColor == Color.FromArgb(255, 255, 192)) // yellow, but Windows likes to tweak it
                { control.ForeColor = Color.Black; }
            }

            // Runs last, after the font is set, because the measured height depends on the font.
            FormManager.SetLabelAppropriateHeight(control);
        }

        private static void ArchiveWarning()
        {
            if ((GlobalConstants.IsArchiveCompany) && (!GlobalConstants.DontShowArchiveWarning))
            {
                using (ZalriRix.MasterBuilder.Forms.Common.ArchiveCompanyWarning dialog = new ZalriRix.MasterBuilder.Forms.Common.ArchiveCompanyWarning())
                {
                    dialog.ShowDialog();
                }
            }
        }

        public static bool CancelClosingOpenForms()
        {
            return FormManager.CancelClosingOpenForms(false, String.Empty);
        }


        /// <summary>
        /// Only the first visible matching window is asked about, with one prompt. The answer
        /// decides the result: No returns true, meaning cancel the close, and Yes returns false.
        /// </summary>
        public static bool CancelClosingOpenForms(bool isAudit, string callingForm)
        {
            bool retVal = false;

            foreach (Form openForm in Application.OpenForms)
            {
                if (openForm.ProductName == GateKeeper.FullProdName && openForm.Name != "Lookup" && openForm.Name != "ButtonIcons" && openForm.Name != "WizardFields" &&
                    openForm.Name != "CompanyList" && openForm.Name != "MBMainMenu" && openForm.Name != "TakeoffLaunch" && openForm.Name != "CommonDialog" && openForm.Name != "ReportPrinting"
                    && openForm.Visible == true)
                {
                    // During an audit, the window that made the call does not trigger the warning.
                    if (!(isAudit && openForm.Name == callingForm))
                    {
                        // vbDefaultButton2 makes No the default, so pressing Enter cancels.
                        if (MBMessageBox.mbMsgBox("Warning: You have open windows. If you continue, you will lose any unsaved data." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                            "Do you want to continue?", MBMessageBoxButtons.vbYesNo + MBMessageBoxButtons.vbDefaultButton2) == MBMessageBoxResult.No)  // display the warning
                        {
                            retVal = true;
                            break;
                        }
                        else
                        {
                            retVal = false;
                            break;
                        }
                    }
                }

            } // for loop

            return retVal;

        }

        /// <summary>
        /// Updates a field's dynamic label with its description, shown in blue
        /// </summary>
        /// <param name="textX">Control. Textbox or dropdown control on the form</param>
        public static void MakeFieldLabelRequiredAtRuntime(Control textX)
        {
            string fieldText = TypeResolver.GetControlDataField(textX);
            // Only data field names exactly 13 characters long are looked up; any other length, or
            // null, leaves the label unchanged.
            if (fieldText != null && fieldText.Length == 13)
            {
                Color ctrCol = Color.Blue;
                MiddleMan.FldPrp fbye = MiddleMan.Dbs_Get_Prp_New(fieldText);
                string FldDsc = DBFunctions.GetUserDefOrLocalizedDataIfExists(fbye.FldDsc, fbye.UsrDsc, fbye.CanDsc);
                if (textX is VbxTextBox)
                {
                    ((VbxTextBox)textX).UpdateDynamicLabel(FldDsc, ctrCol);
                }
                else if (textX is VbxComboBox)
                {
                    ((VbxComboBox)textX).UpdateDynamicLabel(FldDsc, ctrCol);
                }
            }
        }

        /// <summary>
        /// Unlocks embedded grid headers in both forms and BOS user screens
        /// A controled header usually has the datafield assigned to the grid name and Vlformat = header
        /// <example> UnlockHeaderField(grdPO2.GetHeaderCell(), string.Empty);</example> 
        /// </summary>
        /// <param name="currentControl"></param>
        public static void UnlockHeaderField(Control currentControl)
        {
            string exceptionFields=string.Empty;
            UnlockHeaderField(currentControl, exceptionFields);
        }

        /// <summary>
        /// Unlocks embedded grid header cell, in non required form screen header cells their unlocked as evoked by the developer
        /// All required header columns are unlocked within this business service
        /// <example> UnlockHeaderField(grdPO2.GetHeaderCell(), string.Empty);</example> 
        /// </summary>
        /// <param name="currentControl">This must be only the grid header cell not the other header cells on the grid</param>
        /// <param name="exceptionFields">This should be a comma sparated string, containing headers you need to unllock on non-required fields</param>
        public static void UnlockHeaderField(Control currentControl, string exceptionFields)
        {
            // Get the current field from control
            string controlfield = TypeResolver.GetControlDataField(currentControl);
            // A null field name would throw here, not be skipped.
            if (controlfield.Length > 0)
            {
                // Get properties of the field
                MiddleMan.FldPrp fldprops = MiddleMan.Dbs_Get_Prp_New(controlfield);
                bool NotReqField = false;
                // Check if field has controlled access
                if (exceptionFields.Length > 0 && exceptionFields.ToLower().Contains(controlfield.ToLower()))
                {
                    NotReqField = true;
                }
                // From header-stups screens all header fields are egible to get unlocked regardless of required or not,
                // But those exceptional header fields are declared on an exception coma sepated string parameter
                // From transaction header all the fields are unlocked by default excluding edit locked and history locked ones
                // If this handler fails to unlock the header field , those values which has 'All' and required fields + set field, field +default E/disabled + history  
                // can be unlocked by using the 'UsrEdt' sys variable.
                if (fldprops.UsrEdt == 2 || NotReqField || fldprops.LckEdt == 1)
                {
                    // Security configurations are missing if the next line executed,
                    // So providing a sapareate edit for disabled header used in BOS
                    if (!LedgerProcessor.IsFieldLockedForSecurity(fldprops.GrpAcs, controlfield))
                    {
                        if (currentControl is TextBox || currentControl is WpfTextBox)
                        {
                            // Get the control nbackcoloor on non-read only mood
                            currentControl.BackColor = SystemColors.Window;

                            // if it's a text control check if it's textbox with index zero (normal textbox) and unlock
                            // this behaviour shouldn't be applied is that textbox is an array
                            if ((ControlArrays.GetControlArrayName(currentControl)).ToUpper() == "TEXT1" && ((VbxTextBox)currentControl).Index == 0)
                            {
                                currentControl.Enabled = true;
                            }

                            ((VbxTextBox)currentControl).ReadOnly = false;
                        }
                        // Get the currentcontrol adjust focus to input it on non-read only mood
                        currentControl.TabStop = true;
                    }
                }
            }
        }

        public static void PeriodComboKeyDown(PeriodCombo comboX, ref int KeyDwn)
        {
            // Purpose: To Make period combo (combobox) act like a dropdown control from Access.
            // Description: This routine will take keystrokes as input and highlight the appropriate
            //  period in the period pull-down control when there is a match.

            // Set up local variables that will be used.
            bool FoundPeriod = false;
            string KeyString = string.Empty;

            // Is the key range of that input passed in equal to numeric?
            if (KeyDwn >= 48 && KeyDwn <= 57)
            {
                // Convert the numeric key from it's numeric equivalent.
                KeyString = ((Char)KeyDwn).ToString().ToUpper();

                // Set the key no longer null.
                KeyDwn = 0;

                // Look in the opened month and spot all occurances that start with the character received thru keyDwn value.

                // Seach forward first to see if occurance is found
                for (int i = comboX.SelectedIndex + 1; i <= comboX.Items.Count - 1; i++)
                {
                    if (Convert.ToString(comboX.Items[i]).StartsWith(KeyString))
                    {
                        // found the period succes! Set to True.
                        comboX.SelectedIndex = i;
                        FoundPeriod = true;
                        break;
                    }
                    if (comboX.Items[i].ToString().Length > 0)
                    {
                        // Reads the second character. An item of exactly one character that does
                        // not start with the key throws IndexOutOfRangeException.
                        if (comboX.Items[i].ToString()[1].ToString().ToUpper() == KeyString)
                        {
                            // found the period succes! Set to True.
                            comboX.SelectedIndex = i;
                            FoundPeriod = true;
                            break;
                        }
                    }
                }

                // Seach backwards from beginning to see if occurance is found
                if (!FoundPeriod)
                {
                    // With no selection, SelectedIndex is -1, so the forward loop covers every
                    // item and this loop never runs.
                    for (int i = 0; i <= comboX.SelectedIndex; i++)
                    {
                        if (Convert.ToString(comboX.Items[i]).StartsWith(KeyString))
                        {
                            // found the period succes! Set to True.
                            comboX.SelectedIndex = i;
                            break;
                        }
                        if (comboX.Items[i].ToString().Length > 0)
                        {
                            if (comboX.Items[i].ToString()[1].ToString().ToUpper() == KeyString)
                            {
                                // found the period succes! Set to True.
                                comboX.SelectedIndex = i;
                                FoundPeriod = true;
                                break;
                            }
                        }
                    }
                }

                // Is the boolean flag FoundPeriod equal to true?
                if (FoundPeriod)
                {
                    // Yes: set keydwn to nonexistance
                    KeyDwn = 0;
                    return;
                }

            }
            else
            {
                // Clear KeyDwn value. No action taken or default action will be cancelled.
                KeyDwn = 0;
            }

            // No: Nothing else to do.
        }

        public static void UpdatePeriodInfoFields(Connection connection, MBToolBar toolBar, VbxTextBox periodDataField, VbxTextBox yearDataField, VbxTextBox displayMonthYear)
        {
            periodDataField.Text = toolBar.GetPostingPeriodFromButton();
            yearDataField.Text = toolBar.GetPostingYearFromButton();
            displayMonthYear.Text = toolBar.GetPostingMonthAndYearFromButton(connection);
        }

        /// <summary>
        /// Used to provide the ability to browse the datacontrol database using ALT+arrow keys from extantwindow forms
        /// Page up and page down is also included
        /// </summary>
        /// <param name="formX">user form object</param>
        /// <param name="toolBar">toolbar object containing the datacontrols</param>
        public static void DataControlHotKeyProcessor(VbxForm formX, ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar toolBar, KeyEventArgs eventArgs, ref bool isDisplayingRecord)
        {
            // we cannot override hotkey combinations used in Windows as is. e.g. Ctrl+arrow up, Alt+arrow down
            // input parameter is required as this is being executed directly from Lookup package
            if (eventArgs.Alt)
            {
                if (eventArgs.KeyCode == Keys.Up)
                {
                    if (!isDisplayingRecord)
                    {
                        isDisplayingRecord = true;
                        toolBar.toolStrip_DataControl.Items["btnFirst"].PerformClick();
                        isDisplayingRecord = false;
                    }
                    eventArgs.Handled = true;

                }
                else if (eventArgs.KeyCode == Keys.Left)
                {
                    if (!isDisplayingRecord)
                    {
                        isDisplayingRecord = true;
                        toolBar.toolStrip_DataControl.Items["btnPrevious"].PerformClick();
                        isDisplayingRecord = false;
                    }
                    eventArgs.Handled = true;

                }
                else if (eventArgs.KeyCode == Keys.Right)
                {
                    if (!isDisplayingRecord)
                    {
                        isDisplayingRecord = true;
                        toolBar.toolStrip_DataControl.Items["btnNext"].PerformClick();
                        isDisplayingRecord = false;
                    }
                    eventArgs.Handled = true;

                }
                else if (eventArgs.KeyCode == Keys.Down)
                {
                    if (!isDisplayingRecord)
                    {
                        isDisplayingRecord = true;
                        toolBar.toolStrip_DataControl.Items["btnLast"].PerformClick();
                        isDisplayingRecord = false;
                    }
                    eventArgs.Handled = true;

                }
            }
            else if (eventArgs.KeyCode == Keys.PageUp
                  || eventArgs.KeyCode == Keys.PageDown)
            {

                // this whole thing pertains to textboxes, we haven't accounted for masked edit combo boxes
                if (formX.ActiveControl is VbxTextBox)
                {
                    VbxTextBox text1 = (VbxTextBox)formX.ActiveControl;
                    if (eventArgs.KeyCode == Keys.PageUp)
                    {
                        if (!isDisplayingRecord)
                        {
                            isDisplayingRecord = true;
                            // If no previous or next record is found, the method beeps and returns
                            // with isDisplayingRecord cleared and the key not handled.
                            if (!ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Fnd_Prv(text1))
                            {
                                System.Media.SystemSounds.Beep.Play();
                                isDisplayingRecord = false;
                                return;
                            }
                            isDisplayingRecord = false;
                        }
                        eventArgs.Handled = true;

                    }
                    if (eventArgs.KeyCode == Keys.PageDown)
                    {

                        if (!isDisplayingRecord)
                        {
                            // PageDown opens its own connection for the lookup; PageUp does not.
                            using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                isDisplayingRecord = true;
                                if (!ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Fnd_Nxt(conn, text1))
                                {
                                    System.Media.SystemSounds.Beep.Play();
                                    isDisplayingRecord = false;
                                    return;
                                }
                                isDisplayingRecord = false;
                            }
                        }
                        eventArgs.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Used in the past to set the window title text based on space of others
        /// This method is deprecated.
        /// </summary>
        /// <param name="formBasicTitle"></param>
        /// <param name="formWidth"></param>
        /// <param name="formFont"></param>
        /// <returns></returns>
        public static string GetDynamicWindowTitle(string formBasicTitle, int formWidth, Font formFont, bool formHasControlBox, bool formHasMinimizeBox, bool formHasMaximizeBox)
        {
            string dynamicTitle = String.Empty;
            // Counts caption buttons as close 1, plus 2 for a control box, plus 2 for minimize or
            // maximize, so at most 5. An 8 pixel margin is scaled by the DPI factor.
            int buttonCount = 1;  // the close box should always be there
            int captionButtonWidth = SystemInformation.CaptionButtonSize.Width;
            if (formHasControlBox)
                buttonCount = buttonCount + 2;
            if (formHasMinimizeBox || formHasMaximizeBox)
                buttonCount = buttonCount + 2;
            int windowTitleSpace = formWidth - (captionButtonWidth * buttonCount) - (int)(8 * GlobalConstants.dpiFactor);
            int titleSpace = MBString.GetTextWidth(formBasicTitle, formFont);
            int dbNameSpace = (int)(8 * GlobalConstants.dpiFactor) + MBString.GetTextWidth(DatabaseConnection.singleton.Database.DB_NAME(), formFont);
            int hostNameSpace = (int)(8 * GlobalConstants.dpiFactor) + MBString.GetTextWidth(DatabaseConnection.Server.DataSource, formFont);

            if (Sage.Cloud.IsSageCloud())
                hostNameSpace = 0;

            // Parts are dropped from the right: the host name goes first, then the database name,
            // with "  |  " between parts. On the cloud the host name is never shown.
            if (windowTitleSpace < titleSpace + dbNameSpace)
                dynamicTitle = formBasicTitle;
            else if (windowTitleSpace < titleSpace + dbNameSpace + hostNameSpace)
                dynamicTitle = formBasicTitle + "  |  " + DatabaseConnection.singleton.Database.DB_NAME();
            else if (Sage.Cloud.IsSageCloud())
                dynamicTitle = formBasicTitle + "  |  " + DatabaseConnection.singleton.Database.DB_NAME();
            else
                dynamicTitle = formBasicTitle + "  |  " + DatabaseConnection.singleton.Database.DB_NAME() + "  |  " + DatabaseConnection.Server.DataSource;


            return dynamicTitle;

        }

        public static void SetHistoryFlagForControls(Form form, List<FieldChange> headerChanges)
        {
            Dictionary<MBGrid, List<FieldChange>> grids = new Dictionary<MBGrid, List<FieldChange>>();
            Dictionary<string, string> gridRowKeyTableDotField = new Dictionary<string, string>();
            FormManager.SetHistoryFlagForControls(form, headerChanges, grids, gridRowKeyTableDotField);
        }

        /// <summary>
        /// Grid-only checks send an empty header list and a new, unused Form. A row key field is
        /// passed only when one is given, otherwise the default key is used.
        /// </summary>
        public static void SetHistoryFlagForControls(MBGrid grid, List<FieldChange> gridChanges, string gridRowKeyTableDotField = null)
        {
            List<FieldChange> headerChanges = new List<FieldChange>();
            Dictionary<MBGrid, List<FieldChange>> grids = new Dictionary<MBGrid, List<FieldChange>>();
            grids.Add(grid, gridChanges);
            // typically, but not always, the row key would be the fixed 'recnum' field so only send it in when it is 'special'
            Dictionary<string, string> gridNameAndDotField = new Dictionary<string, string>();
            if(!String.IsNullOrEmpty(gridRowKeyTableDotField))
            {
                gridNameAndDotField.Add(grid.Name, gridRowKeyTableDotField);
            }
            // we need to pass in a 'dummy' form since we don't use it when doing the grid-only detection
            FormManager.SetHistoryFlagForControls(new Form(), headerChanges, grids, gridNameAndDotField);
        }

        /// <summary>
        /// Sends one grid with its changes along with the form's header changes. A row key field is
        /// only added when the caller gives one.
        /// </summary>
        public static void SetHistoryFlagForControls(Form form, List<FieldChange> headerChanges, MBGrid grid, List<FieldChange> gridChanges, string gridRowKeyTableDotField = null)
        {
            Dictionary<MBGrid, List<FieldChange>> grids = new Dictionary<MBGrid, List<FieldChange>>();
            grids.Add(grid, gridChanges);
            // typically, but not always, the row key would be the fixed 'recnum' field so only send it in when it is 'special'
            Dictionary<string, string> gridNameAndDotField = new Dictionary<string, string>();
            if (!String.IsNullOrEmpty(gridRowKeyTableDotField))
            {
                gridNameAndDotField.Add(grid.Name, gridRowKeyTableDotField);
            }
            FormManager.SetHistoryFlagForControls(form, headerChanges, grids, gridNameAndDotField);
        }
    }
}
