/*
 * Builds a toolbar control with three strips inside one panel: a record navigation strip, an
 * optional font strip, and a command strip anchored to the right. The constructor scales sizes by
 * GlobalConstants.dpiFactor and stores a shared button size that the item-adding methods read. A
 * caller picks a Show*DataControl method to reshape the navigation strip and lay its own
 * VbxTextBox over the record-number box, then adds, removes, shows or restyles command items by
 * their Name keys. The posting period is kept as "period<tab>year" text in btnPeriod's Tag,
 * written by SetPostingPeriodOnButton and parsed back by the Get*FromButton methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Item Name values act as the keys shared between this control and its callers. Nearly every
    /// method finds items with IndexOfKey or the string indexer, so renaming an item here or in the
    /// designer breaks every lookup that uses the old name.
    /// </summary>
    public class MBToolBar : System.Windows.Forms.UserControl
    {
        #region PUBLIC ENUMERATIONS...
        /// <summary>
        /// Commands AddCommandButton can insert. Its switch turns each value into an item name, an
        /// index into imageList_CommandButtons (or -1 for text-only), an optional caption and a
        /// tooltip. A value with no case falls to the default branch, and nothing is added.
        /// </summary>
        public enum CommandButton
        {
            Period,
            SaveAutoCost,
            SaveSetToPay,
            Calculate,
            RefreshGrid,
            RefreshLookup,
            SpellCheck,
            OpenFile,
            New,
            Delete,
            InsertItems,
            InsertAll,
            ScheduleReport,
            FaxReport,
            EmailReport,
            SendToPdf,
            SendToOutlook,
            SendToWord,
            SendToExcel,
            PrintPreview,
            PageOrientation,
            ModifyReport,
            InsertDates,
            WorkOrderNotes,
            SyncWithOutlook,
            FormatPhoneNumbers,
            Outdent,
            Indent,
            Append,
            CollapseAll,
            MoveTask,
            ResizeTask,
            ToggleWorkDay,
            DrawPredecessor,
            ZoomOut,
            ZoomIn,
            Pointer,
            Font,
            Color,
            AlignLeft,
            AlightRight,
            DrawText,
            DrawLine,
            DrawBox,
            InsertPicture,
            DrawDetail,
            PageSetup,
            InsertField,
            Sort,
            Filter,
            Text_OneDayView,
            Text_FiveDayView,
            Text_Benefits,
            Text_UpdateParts,
            Text_PostDepreciation,
            Text_ProcessElectronicReceipt,
            Text_PostManualEntry,
            Text_QuickAdd,
            UserDefinedFields,
            AlertNotes,
            SaveAndPrint,
            SendDocuments
        }
        /// <summary>
        /// Drop-down commands for AddCommandDropDownButton. CreateShortcut is the only member and
        /// uses image 28, an index that no case in AddCommandButton uses.
        /// </summary>
        public enum CommandDropDownButton
        {
            CreateShortcut
        }
        /// <summary>
        /// Labels for AddCommandLabel. ZoomLevel becomes an item named lblZoomLevel whose text
        /// SetCommandLabelText can later replace.
        /// </summary>
        public enum CommandLabel
        {
            ZoomLevel
        }
        /// <summary>
        /// Sets where a new command item goes. InsertBefore uses the anchor item's index;
        /// InsertAfter uses that index plus one.
        /// </summary>
        public enum InsertRelation
        {
            InsertBefore,
            InsertAfter
        }
        /// <summary>
        /// SetPageOrientationImage picks image 0 of imageList_PageOrientation for Portrait and
        /// image 1 for any other value.
        /// </summary>
        public enum PageOrientation
        {
            Portrait,
            Landscape
        }
        #endregion

        #region PRIVATE MEMBER VARIABLES...
        /// <summary>
        /// Static, so it is shared by every MBToolBar instance, and each constructor call
        /// overwrites it. It is square: both sides come from the scaled command strip height.
        /// Item-adding methods read it for width, height or both.
        /// </summary>
        private static System.Drawing.Size buttonSize;
        #endregion

        #region Private properties...
        /// <summary>
        /// Returns a new separator on every read, so each Items.Add gets a distinct item. A single
        /// ToolStripItem can belong to only one strip position, so reusing one instance would move
        /// it rather than add a second separator.
        /// </summary>
        private ToolStripSeparator mbToolStripSeparator
        {
            get
            {
                ToolStripSeparator separator = new ToolStripSeparator();
                separator.AutoSize = false;
                // Three pixels shorter than the command strip at the time of the call. The
                // constructor gives designer separators the scaled button height instead.
                separator.Height = this.toolStrip_CommandButtons.Height - 3;
                return separator;
            }
        }
        #endregion

        #region CONSTRUCTORS...
        /// <summary>
        /// Order matters here. InitializeComponent must run first because every later line reads
        /// the designer strips. buttonSize must be computed before the item loop that applies it,
        /// and before any caller adds items.
        /// </summary>
        public MBToolBar()
        {
            // Required for Windows Form Designer support
            InitializeComponent();

            // Make the arrow on dropdowns wider to address an issue with ff1 on small monitors
            this.toolStrip_CommandButtons.Renderer = new CustomDropDownArrowRenderer();

            // By default, hide the data control...
            this.toolStrip_DataControl.Enabled = false;
            this.toolStrip_DataControl.Visible = false;
            // The font strip starts disabled and hidden, like the navigation strip.
            // ShowFontControl brings it back.
            this.toolStrip_FontControl.Enabled = false;
            this.toolStrip_FontControl.Visible = false;

            // Adjust control sizes for hi-DPI...
            int extendControlBy = this.toolStrip_CommandButtons.Height;

            //WINBLUE-384877,WINBLUE-384878: Command buttons as blank rectangle.
            if (GlobalConstants.dpiFactor == 1.25)
            {
                // At a factor of 1.25 one pixel is added before scaling. A 23-pixel strip becomes
                // 24, giving (int)(24*1.25) = 30 instead of (int)(23*1.25) = 28.
                extendControlBy = extendControlBy + 1;
            }
            // The int cast truncates. At a factor of 1.5 a 23-pixel strip gives (int)34.5 = 34, so
            // buttonSize is 34x34.
            MBToolBar.buttonSize = new System.Drawing.Size((int)(extendControlBy * GlobalConstants.dpiFactor), (int)(extendControlBy * GlobalConstants.dpiFactor));
            // Scales the command strip's image size by the same factor; the default 16x16 at 1.5
            // becomes 24x24. The result goes to all three strips so images match across them.
            Size imageSize = new System.Drawing.Size((int)(this.toolStrip_CommandButtons.ImageScalingSize.Width * GlobalConstants.dpiFactor),
                                                     (int)(this.toolStrip_CommandButtons.ImageScalingSize.Height * GlobalConstants.dpiFactor));
            this.toolStrip_CommandButtons.ImageScalingSize = imageSize;
            this.toolStrip_DataControl.ImageScalingSize = imageSize;
            this.toolStrip_FontControl.ImageScalingSize = imageSize;

            // Walks every strip in the panel, including the hidden navigation and font strips.
            // Their items are sized now, before any Show method makes them visible.
            foreach (ToolStrip toolstrip in this.panelToolStripHolder.Controls)
            {
                foreach (ToolStripItem item in toolstrip.Items)
                {
                    // AutoSize is turned off first. Otherwise the strip's own sizing would replace
                    // the Height and Size assignments below.
                    item.AutoSize = false;
                    if (item is ToolStripSeparator)
                    {
                        // Separators take the scaled button height, so they span the full height
                        // of the square buttons.
                        item.Height = (int)(extendControlBy * GlobalConstants.dpiFactor);
                    }
                    // Only items that carry an image get the square size. The record-number text
                    // box has no image, so it keeps its designer width and height.
                    if (item.Image != null)
                        item.Size = MBToolBar.buttonSize;
                }
            }
        }
        #endregion

        #region Overriden methods...
        /// <summary>
        /// The navigation text boxes are unhooked before the container and base disposal run. The
        /// tagged VbxTextBox is then no longer tied to a ToolStripTextBox that is about to be
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unhook the ToolStripTextBox so that it won't be re-used after Dispose
            foreach (ToolStripItem item in this.toolStrip_DataControl.Items)
            {
                // Only text boxes tagged by a Show*DataControl or AddContactsToDataControl call
                // are touched. The Tag is cleared afterwards, so a repeated Dispose skips them.
                if (item is ToolStripTextBox && item.Tag != null)
                {
                    ((VbxTextBox)item.Tag).UnhookUnderlyingToolStripTextBox();
                    item.Tag = null;
                }
            }

            // The image lists were created in the components container, so disposing it releases
            // them. The strips are child controls and are released by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region TOOL STRIP CONTROLS...

        #region 'MOVE THROUGH DATA' CONTROLS...
        /// <summary>
        /// Standard layout. It shows the navigation strip with its designer items unchanged and
        /// places the caller's VbxTextBox exactly over txtRecordNumber. The vertical position
        /// includes this.Top, so the point is in the coordinate space of this toolbar's parent.
        /// </summary>
        public void ShowDataControl(VbxTextBox formsTextBox)
        {
            // Show the data control...
            this.toolStrip_DataControl.Enabled = true;
            this.toolStrip_DataControl.Visible = true;

            // On it, there is a ToolStripTextBox.  Get a reference to it...
            ToolStripTextBox toolstripTextBox = (ToolStripTextBox)this.toolStrip_DataControl.Items["txtRecordNumber"];

            // When then VbxTextBox id Disposed, 'underlyingBox' will be used.  Hook it up before
            // positioning the VbxTextBox on the data control...
            toolstripTextBox.Tag = formsTextBox;
            // The inner TextBox and this toolbar are handed over together. Dispose later reads the
            // Tag set just above to call UnhookUnderlyingToolStripTextBox.
            formsTextBox.SetUnderlyingToolStripTextBox(toolstripTextBox.TextBox, this);

            // Forms' MaskedTextBox doesn't have an AutoSize property, so let's set it the same size
            // as the underlying ToolStripTextBox...
            formsTextBox.AutoSize = false;
            // The overlay copies the box's current size. Any method that widens txtRecordNumber
            // must do so before this step, or the overlay keeps the old width.
            formsTextBox.Size = toolstripTextBox.TextBox.Size;

            // Need to position the forms' textbox right over the ToolStripTextBox...
            int x = this.toolStrip_DataControl.Left + toolstripTextBox.TextBox.Left;
            // For example, toolbar Top 0, strip Top 1 and text box Top 2 give y = 3.
            int y = this.Top + this.toolStrip_DataControl.Top + toolstripTextBox.TextBox.Top;
            formsTextBox.Location = new System.Drawing.Point(x, y);

            // Blank out any text that we might have on the ToolStripTextBox..
            formsTextBox.Text = String.Empty;

            // Show the cue...
            formsTextBox.BringToFront();
        }
        /// <summary>
        /// Adds page buttons around the record buttons and drops btnLookup, then overlays the
        /// caller's box as ShowDataControl does. It expects btnPrevious and btnLast to still be on
        /// the strip, since their indexes set the insert positions.
        /// </summary>
        public void ShowExtendedDataControl(VbxTextBox formsTextBox)
        {
            this.toolStrip_DataControl.Enabled = true;
            this.toolStrip_DataControl.Visible = true;

            // The extended data control doesn't have a lookup button...
            this.toolStrip_DataControl.Items.RemoveByKey("btnLookup");

            // Add a 'previous page' button...
            ToolStripButton button = new ToolStripButton();
            button.AutoSize = false;
            button.Size = MBToolBar.buttonSize;
            button.Name = "btnPreviousPage";
            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            button.ImageTransparentColor = System.Drawing.Color.Magenta;
            button.Image = this.imageList_DataControl.Images["dataPreviousPage"];
            button.ToolTipText = "Display the previous page  (PageUp)";
            // Inserting at btnPrevious's index pushes btnPrevious right. The resulting order is
            // First, PreviousPage, Previous, record box, Next, NextPage, Last.
            this.toolStrip_DataControl.Items.Insert(this.toolStrip_DataControl.Items.IndexOfKey("btnPrevious"), button);
            button = null;

            // Add a 'next page' button...
            button = new ToolStripButton();
            button.AutoSize = false;
            button.Size = MBToolBar.buttonSize;
            button.Name = "btnNextPage";
            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            button.ImageTransparentColor = System.Drawing.Color.Magenta;
            button.Image = this.imageList_DataControl.Images["dataNextPage"];
            button.ToolTipText = "Display the next page  (PageDown)";
            // Inserted at btnLast's index, which places it between btnNext and btnLast.
            this.toolStrip_DataControl.Items.Insert(this.toolStrip_DataControl.Items.IndexOfKey("btnLast"), button);
            button = null;

            // Now we can position the textbox...
            ToolStripTextBox toolstripTextBox = (ToolStripTextBox)this.toolStrip_DataControl.Items["txtRecordNumber"];

            // When then VbxTextBox id Disposed, 'underlyingBox' will be used.  Hook it up before
            // positioning the VbxTextBox on the data control...
            toolstripTextBox.Tag = formsTextBox;
            formsTextBox.SetUnderlyingToolStripTextBox(toolstripTextBox.TextBox, this);

            // Forms' MaskedTextBox doesn't have an AutoSize property, so let's set it the same size
            // as the underlying ToolStripTextBox...
            formsTextBox.AutoSize = false;
            // The record box width is unchanged in this layout, so the overlay gets the designer
            // size.
            formsTextBox.Size = toolstripTextBox.TextBox.Size;

            // Need to position the forms' textbox right over the ToolStripTextBox...
            int x = this.toolStrip_DataControl.Left + toolstripTextBox.TextBox.Left;
            int y = this.Top + this.toolStrip_DataControl.Top + toolstripTextBox.TextBox.Top;
            formsTextBox.Location = new System.Drawing.Point(x, y);

            // Blank out any text that we might have on the ToolStripTextBox..
            formsTextBox.Text = String.Empty;

            // Show the cue...
            formsTextBox.BringToFront();
        }
        /// <summary>
        /// Calendar layout. First, Last and Lookup go, page buttons surround Previous and Next, the
        /// record box is widened to 140, the overlay is placed, and a separator and a Today button
        /// are appended at the end.
        /// </summary>
        public void ShowCalendarDataControl(VbxTextBox formsTextBox)
        {
            this.toolStrip_DataControl.Enabled = true;
            this.toolStrip_DataControl.Visible = true;

            // The calendar doesn't have the first/last buttons, also change
            // the tooltip for 'previous' and 'next' buttons that will allow
            // 'previous/next' month viewing
            this.toolStrip_DataControl.Items.RemoveByKey("btnFirst");
            this.toolStrip_DataControl.Items.RemoveByKey("btnLast");
            this.toolStrip_DataControl.Items.RemoveByKey("btnLookup");          // calendar has it's own lookup
            // Only the tooltips change; the items keep their names, so callers still handle them
            // as btnPrevious and btnNext.
            this.toolStrip_DataControl.Items["btnPrevious"].ToolTipText = "Move to the previous day";
            this.toolStrip_DataControl.Items["btnNext"].ToolTipText = "Move to the next day";

            // Add a 'previous page' button...
            ToolStripButton button = new ToolStripButton();
            button.AutoSize = false;
            button.Size = MBToolBar.buttonSize;
            button.Name = "btnPreviousPage";
            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            button.ImageTransparentColor = System.Drawing.Color.Magenta; button.Image = this.imageList_DataControl.Images["dataPreviousPage"];
            button.ToolTipText = "Move to the previous month";
            // btnPrevious is still present, so the month-back button goes directly before it.
            this.toolStrip_DataControl.Items.Insert(this.toolStrip_DataControl.Items.IndexOfKey("btnPrevious"), button);
            button = null;

            // Add a 'next page' button...
            button = new ToolStripButton();
            button.AutoSize = false;
            button.Size = MBToolBar.buttonSize;
            button.Name = "btnNextPage";
            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            button.ImageTransparentColor = System.Drawing.Color.Magenta; button.Image = this.imageList_DataControl.Images["dataNextPage"];
            button.ToolTipText = "Move to the next month";
            // btnLast was removed above, so the month-forward button is appended after btnNext
            // rather than inserted.
            this.toolStrip_DataControl.Items.Add(button);
            button = null;

            // Make the record number textbox wider to accomodate the text...
            this.toolStrip_DataControl.Items["txtRecordNumber"].Width = 140;

            // Now we can position the textbox...
            ToolStripTextBox toolstripTextBox = (ToolStripTextBox)this.toolStrip_DataControl.Items["txtRecordNumber"];

            // When then VbxTextBox id Disposed, 'underlyingBox' will be used.  Hook it up before
            // positioning the VbxTextBox on the data control...
            toolstripTextBox.Tag = formsTextBox;
            formsTextBox.SetUnderlyingToolStripTextBox(toolstripTextBox.TextBox, this);

            // Forms' MaskedTextBox doesn't have an AutoSize property, so let's set it the same size
            // as the underlying ToolStripTextBox...
            formsTextBox.AutoSize = false;
            // Reads the width of 140 set above, so the overlay matches the widened box.
            formsTextBox.Size = toolstripTextBox.TextBox.Size;

            // Need to position the forms' textbox right over the ToolStripTextBox...
            int x = this.toolStrip_DataControl.Left + toolstripTextBox.TextBox.Left;
            int y = (this.Top + this.toolStrip_DataControl.Top) + toolstripTextBox.TextBox.Top;
            formsTextBox.Location = new System.Drawing.Point(x, y);

            // Blank out any text that we might have on the ToolStripTextBox..
            formsTextBox.Text = String.Empty;

            // Show the cue...
            formsTextBox.BringToFront();

            // Add a GO TO TODAY button...
            this.AddAdditionalFunctionalityButton("btnToday", "Go to Today", "");
        }
        /// <summary>
        /// Works like ShowCalendarDataControl, but keeps btnLookup between the record box and
        /// btnNext and widens the box to 200. The lookup tooltip is changed last, after the Today
        /// button has been appended.
        /// </summary>
        public void ShowDailyPayrollDataControl(VbxTextBox formsTextBox)
        {
            this.toolStrip_DataControl.Enabled = true;
            this.toolStrip_DataControl.Visible = true;

            // The calendar doesn't have the first/last buttons, also change
            // the tooltip for 'previous' and 'next' buttons that will allow
            // 'previous/next' month viewing
            this.toolStrip_DataControl.Items.RemoveByKey("btnFirst");
            this.toolStrip_DataControl.Items.RemoveByKey("btnLast");
            this.toolStrip_DataControl.Items["btnPrevious"].ToolTipText = "Move to the previous day";
            this.toolStrip_DataControl.Items["btnNext"].ToolTipText = "Move to the next day";

            // Add a 'previous page' button...
            ToolStripButton button = new ToolStripButton();
            button.AutoSize = false;
            button.Size = MBToolBar.buttonSize;
            button.Name = "btnPreviousPage";
            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            button.ImageTransparentColor = System.Drawing.Color.Magenta; button.Image = this.imageList_DataControl.Images["dataPreviousPage"];
            button.ToolTipText = "Move to the previous month";
            // The order becomes PreviousPage, Previous, record box, Lookup, Next, NextPage,
            // followed by the separator and Today button added below.
            this.toolStrip_DataControl.Items.Insert(this.toolStrip_DataControl.Items.IndexOfKey("btnPrevious"), button);
            button = null;

            // Add a 'next page' button...
            button = new ToolStripButton();
            button.AutoSize = false;
            button.Size = MBToolBar.buttonSize;
            button.Name = "btnNextPage";
            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            button.ImageTransparentColor = System.Drawing.Color.Magenta; button.Image = this.imageList_DataControl.Images["dataNextPage"];
            button.ToolTipText = "Move to the next month";
            // Appended after btnNext, since btnLast is gone and btnLookup stays where the designer
            // put it.
            this.toolStrip_DataControl.Items.Add(button);
            button = null;

            // Make the record number textbox wider to accomodate the text...
            this.toolStrip_DataControl.Items["txtRecordNumber"].Width = 200;

            // Now we can position the textbox...
            ToolStripTextBox toolstripTextBox = (ToolStripTextBox)this.toolStrip_DataControl.Items["txtRecordNumber"];

            // When then VbxTextBox id Disposed, 'underlyingBox' will be used.  Hook it up before
            // positioning the VbxTextBox on the data control...
            toolstripTextBox.Tag = formsTextBox;
            formsTextBox.SetUnderlyingToolStripTextBox(toolstripTextBox.TextBox, this);

            // Forms' MaskedTextBox doesn't have an AutoSize property, so let's set it the same size
            // as the underlying ToolStripTextBox...
            formsTextBox.AutoSize = false;
            // Takes the 200-wide size set above.
            formsTextBox.Size = toolstripTextBox.TextBox.Size;

            // Need to position the forms' textbox right over the ToolStripTextBox...
            int x = this.toolStrip_DataControl.Left + toolstripTextBox.TextBox.Left;
            int y = (this.Top + this.toolStrip_DataControl.Top) + toolstripTextBox.TextBox.Top;
            formsTextBox.Location = new System.Drawing.Point(x, y);

            // Blank out any text that we might have on the ToolStripTextBox..
            formsTextBox.Text = String.Empty;

            // Show the cue...
            formsTextBox.BringToFront();

            // Add a GO TO TODAY button...
            this.AddAdditionalFunctionalityButton("btnToday", "Go to Today", "");

            // Change the tooltip on the lookup button
            this.toolStrip_DataControl.Items["btnLookup"].ToolTipText = "Display calendar";
        }
        /// <summary>
        /// Appends a separator, a Contacts button, another separator and a phone-search text box to
        /// the end of the navigation strip. It then overlays the caller's VbxTextBox on the new
        /// box, the same way the Show methods do with txtRecordNumber. txtRecordNumber must still
        /// be on the strip, because its border style and height are read.
        /// </summary>
        public void AddContactsToDataControl(VbxTextBox formsPhoneSearchTextBox)
        {
            // Add a separator...
            this.toolStrip_DataControl.Items.Add(this.mbToolStripSeparator);

            // Add a 'contacts' button...
            ToolStripButton button = new ToolStripButton();
            button.AutoSize = true;
            button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            button.Font = GlobalConstants.FormFont;
            button.Image = this.imageList_DataControl.Images["dataLookup"];
            button.Name = "btnContacts";
            button.Text = "Contacts";
            button.TextImageRelation = TextImageRelation.TextBeforeImage;
            button.ToolTipText = "Display Contacts lookup window";
            this.toolStrip_DataControl.Items.Add(button);
            // AutoSize is turned off after the item is added, so the strip's own sizing does not
            // replace the height assignment that follows.
            button.AutoSize = false;
            button.Height = MBToolBar.buttonSize.Height;

            // Add a 'phone search' button...
            this.toolStrip_DataControl.Items.Add(this.mbToolStripSeparator);
            ToolStripTextBox phoneSearchTextBox = new ToolStripTextBox();
            phoneSearchTextBox.AutoSize = false;
            phoneSearchTextBox.BorderStyle = ((ToolStripTextBox)(this.toolStrip_DataControl.Items["txtRecordNumber"])).BorderStyle;
            phoneSearchTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
            phoneSearchTextBox.Name = "txtPhoneSearch";
            // Height and border style follow txtRecordNumber so both boxes line up. The one-pixel
            // top margin matches the designer's top margin on txtRecordNumber.
            phoneSearchTextBox.Height = this.toolStrip_DataControl.Items["txtRecordNumber"].Height;
            phoneSearchTextBox.Margin = new Padding(0, 1, 0, 0);
            phoneSearchTextBox.Width = 100;
            // The gray hint text lives on the ToolStripTextBox. Unlike in the Show methods, the
            // overlay's Text is not blanked here.
            phoneSearchTextBox.Text = "Phone# search";
            this.toolStrip_DataControl.Items.Add(phoneSearchTextBox);

            // Now we can position the textbox...
            ToolStripTextBox toolstripTextBox = (ToolStripTextBox)this.toolStrip_DataControl.Items["txtPhoneSearch"];

            // When then VbxTextBox is Disposed, 'underlyingBox' will be used.  Hook it up before
            // positioning the VbxTextBox on the data control...
            toolstripTextBox.Tag = formsPhoneSearchTextBox;
            formsPhoneSearchTextBox.SetUnderlyingToolStripTextBox(toolstripTextBox.TextBox, this);

            // Forms' MaskedTextBox doesn't have an AutoSize property, so let's set it the same size
            // as the underlying ToolStripTextBox...
            formsPhoneSearchTextBox.AutoSize = false;
            formsPhoneSearchTextBox.Size = toolstripTextBox.TextBox.Size;

            // Need to position the forms' textbox right over the ToolStripTextBox...
            int x = this.toolStrip_DataControl.Left + toolstripTextBox.TextBox.Left;
            int y = (this.Top + this.toolStrip_DataControl.Top) + toolstripTextBox.TextBox.Top;
            formsPhoneSearchTextBox.Location = new System.Drawing.Point(x, y);

            // Show the cue...
            formsPhoneSearchTextBox.BringToFront();
        }
        /// <summary>
        /// Appends a separator and a lookup button with both text and image, named buttonName.
        /// Callers find it later by that name, so the name should be unique on the navigation
        /// strip.
        /// </summary>
        public void AddSecondaryLookupToDataControl(String buttonName, String lookupText, String toolTipText)
        {
            // Add a separator...
            this.toolStrip_DataControl.Items.Add(this.mbToolStripSeparator);

            // Add a button...
            ToolStripButton button = new ToolStripButton();
            button.AutoSize = true;
            button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            button.Font = GlobalConstants.FormFont;
            button.Image = this.imageList_DataControl.Images["dataLookup"];
            button.Name = buttonName;
            button.Text = lookupText;
            button.TextImageRelation = TextImageRelation.TextBeforeImage;
            button.ToolTipText = toolTipText;
            this.toolStrip_DataControl.Items.Add(button);
            // As with the Contacts button, AutoSize is turned off after the add so the forced
            // height holds.
            button.AutoSize = false;
            button.Height = MBToolBar.buttonSize.Height;
            button = null;
        }
        /// <summary>
        /// Appends a separator and a text-only button to the end of the navigation strip. The
        /// calendar and daily payroll layouts use it for their Today button.
        /// </summary>
        public void AddAdditionalFunctionalityButton(String buttonName, String buttonText, String toolTipText)
        {
            // Add a separator...
            this.toolStrip_DataControl.Items.Add(this.mbToolStripSeparator);

            // Add a button...
            ToolStripButton button = new ToolStripButton();
            button.AutoSize = false;
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            button.Font = GlobalConstants.FormFont;
            button.Name = buttonName;
            button.Text = buttonText;
            button.ToolTipText = toolTipText;
            System.Drawing.Size preferredSize = new System.Drawing.Size();                      //<WINBLUE-5251/>
            // With an empty proposed size, GetPreferredSize returns what the caption needs at
            // FormFont. Only its width is kept; the height is forced to the shared button height
            // so the text button lines up with image buttons.
            preferredSize = button.GetPreferredSize(preferredSize);                    //<WINBLUE-5251/>
            button.Size = new System.Drawing.Size(preferredSize.Width, MBToolBar.buttonSize.Height);       //<WINBLUE-5251/>
            this.toolStrip_DataControl.Items.Add(button);
            button = null;
        }
        /// <summary>
        /// Standard layout with a 250-wide record box. A btnShortcut item is then appended after
        /// btnLast. btnLookup must still be on the strip, because its size is copied.
        /// </summary>
        public void ShowJobDataControl(VbxTextBox formsTextBox)
        {
            // Show the data control...
            this.toolStrip_DataControl.Enabled = true;
            this.toolStrip_DataControl.Visible = true;

            // The job control requires a wider record number box than normal...
            this.toolStrip_DataControl.Items["txtRecordNumber"].Width = 250;

            // On it, there is a ToolStripTextBox.  Get a reference to it...
            ToolStripTextBox toolstripTextBox = (ToolStripTextBox)this.toolStrip_DataControl.Items["txtRecordNumber"];

            // When then VbxTextBox id Disposed, 'underlyingBox' will be used.  Hook it up before
            // positioning the VbxTextBox on the data control...
            toolstripTextBox.Tag = formsTextBox;
            formsTextBox.SetUnderlyingToolStripTextBox(toolstripTextBox.TextBox, this);

            // Forms' MaskedTextBox doesn't have an AutoSize property, so let's set it the same size
            // as the underlying ToolStripTextBox...
            formsTextBox.AutoSize = false;
            formsTextBox.Size = toolstripTextBox.TextBox.Size;

            // Need to position the forms' textbox right over the ToolStripTextBox...
            int x = this.toolStrip_DataControl.Left + toolstripTextBox.TextBox.Left;
            int y = this.Top + this.toolStrip_DataControl.Top + toolstripTextBox.TextBox.Top;
            formsTextBox.Location = new System.Drawing.Point(x, y);

            // Blank out any text that we might have on the ToolStripTextBox..
            formsTextBox.Text = String.Empty;

            // Show the cue...
            formsTextBox.BringToFront();

            // Add a button..
            ToolStripButton button = new ToolStripButton();
            button.AutoSize = false;
            button.Image = ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
            button.Name = "btnShortcut";
            button.ToolTipText = "Display detail window";
            // btnLookup carries an image, so the constructor gave it the square buttonSize; the
            // shortcut button ends up the same square.
            button.Size = this.toolStrip_DataControl.Items["btnLookup"].Size;
            this.toolStrip_DataControl.Items.Add(button);
            button = null;
        }
        /// <summary>
        /// Takeoff layout. All four navigation buttons are removed, the record box gets an extra
        /// scaled left margin and a width of 350, and a shortcut button is appended. A part cost
        /// default label and picker can be added after it.
        /// </summary>
        public void ShowTakeoffDataControl(VbxTextBox formsTextBox, Boolean includePartCostDefaultControl)
        {
            // Show the data control...
            this.toolStrip_DataControl.Enabled = true;
            this.toolStrip_DataControl.Visible = true;

            this.toolStrip_DataControl.Items.RemoveByKey("btnFirst");
            this.toolStrip_DataControl.Items.RemoveByKey("btnPrevious");
            this.toolStrip_DataControl.Items.RemoveByKey("btnNext");
            this.toolStrip_DataControl.Items.RemoveByKey("btnLast");

            ToolStripItem currentItem = this.toolStrip_DataControl.Items["txtRecordNumber"];
            // At a factor of 1.25 this gives (int)(13*1.25) = 16, so the record box's left margin
            // becomes 16 while its top, right and bottom margins are kept.
            int rightShift = (int)(13d * GlobalConstants.dpiFactor);
            this.toolStrip_DataControl.Items["txtRecordNumber"].Margin = new Padding(rightShift, currentItem.Margin.Top, currentItem.Margin.Right, currentItem.Margin.Bottom);

            // The takeoff control requires a wider record number box than normal...
            this.toolStrip_DataControl.Items["txtRecordNumber"].Width = 350;

            // On it, there is a ToolStripTextBox.  Get a reference to it...
            ToolStripTextBox toolstripTextBox = (ToolStripTextBox)this.toolStrip_DataControl.Items["txtRecordNumber"];

            // When then VbxTextBox id Disposed, 'underlyingBox' will be used.  Hook it up before
            // positioning the VbxTextBox on the data control...
            toolstripTextBox.Tag = formsTextBox;
            formsTextBox.SetUnderlyingToolStripTextBox(toolstripTextBox.TextBox, this);

            // Forms' MaskedTextBox doesn't have an AutoSize property, so let's set it the same size
            // as the underlying ToolStripTextBox...
            formsTextBox.AutoSize = false;
            // Taken after the 350 width above, so the overlay spans the widened box.
            formsTextBox.Size = toolstripTextBox.TextBox.Size;

            // Need to position the forms' textbox right over the ToolStripTextBox...
            int x = this.toolStrip_DataControl.Left + toolstripTextBox.TextBox.Left;
            int y = this.Top + this.toolStrip_DataControl.Top + toolstripTextBox.TextBox.Top;
            formsTextBox.Location = new System.Drawing.Point(x, y);

            // Blank out any text that we might have on the ToolStripTextBox..
            formsTextBox.Text = String.Empty;

            // Show the cue...
            formsTextBox.BringToFront();

            // Add a button..
            ToolStripButton button = new ToolStripButton();
            button.AutoSize = false;
            button.Image = ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
            button.Name = "btnShortcut";
            button.ToolTipText = "Display detail window";
            button.Size = this.toolStrip_DataControl.Items["btnLookup"].Size;
            this.toolStrip_DataControl.Items.Add(button);
            button = null;

            // When requested, appends a separator, a caption label and an empty drop-down-list
            // combo named cmbPartCostDefault. The combo gets no items here, so a caller must fill
            // it, finding it by that name.
            if (includePartCostDefaultControl)
            {
                this.toolStrip_DataControl.Items.Add(this.mbToolStripSeparator);
                ToolStripLabel partCostDefaultLabel = new ToolStripLabel();
                partCostDefaultLabel.AutoSize = false;
                partCostDefaultLabel.Font = GlobalConstants.FormFont;
                partCostDefaultLabel.Name = "lblPartCostDefault";
                partCostDefaultLabel.Text = "Part Cost Default";
                System.Drawing.Size preferredSize = new System.Drawing.Size();                          //<WINBLUE-5251/>
                preferredSize = partCostDefaultLabel.GetPreferredSize(preferredSize);          //<WINBLUE-5251/>
                // The label is sized to its text at FormFont and is two pixels shorter than a
                // button.
                partCostDefaultLabel.Size = new System.Drawing.Size(preferredSize.Width, MBToolBar.buttonSize.Height - 2);  //<WINBLUE-5251/>
                this.toolStrip_DataControl.Items.Add(partCostDefaultLabel);
                partCostDefaultLabel = null;

                ToolStripComboBox partCostDefaultPicker = new ToolStripComboBox();
                partCostDefaultPicker.AutoSize = false;
                partCostDefaultPicker.Width = 120;
                partCostDefaultPicker.Name = "cmbPartCostDefault";
                // DropDownList lets the user pick only listed entries, with no free typing.
                partCostDefaultPicker.DropDownStyle = ComboBoxStyle.DropDownList;
                partCostDefaultPicker.FlatStyle = FlatStyle.System;
                this.toolStrip_DataControl.Items.Add(partCostDefaultPicker);
                partCostDefaultPicker = null;
            }
        }
        /// <summary>
        /// Standard layout with the record box set to 108 wide before the overlay copies its size.
        /// </summary>
        public void ShowPartsDataControl(VbxTextBox formsTextBox)
        {
            // Show the data control...
            this.toolStrip_DataControl.Enabled = true;
            this.toolStrip_DataControl.Visible = true;

            // The parts control: Part # field display zero in the field even though the
            // default numeric picture shows blank. The part number text field should be
            // shortened by 8 pixels, so more of its content can display onscreen
            this.toolStrip_DataControl.Items["txtRecordNumber"].Width = 108;

            // On it, there is a ToolStripTextBox.  Get a reference to it...
            ToolStripTextBox toolstripTextBox = (ToolStripTextBox)this.toolStrip_DataControl.Items["txtRecordNumber"];

            // When then VbxTextBox id Disposed, 'underlyingBox' will be used.  Hook it up before
            // positioning the VbxTextBox on the data control...
            toolstripTextBox.Tag = formsTextBox;
            formsTextBox.SetUnderlyingToolStripTextBox(toolstripTextBox.TextBox, this);

            // Forms' MaskedTextBox doesn't have an AutoSize property, so let's set it the same size
            // as the underlying ToolStripTextBox...
            formsTextBox.AutoSize = false;
            formsTextBox.Size = toolstripTextBox.TextBox.Size;

            // Need to position the forms' textbox right over the ToolStripTextBox...
            int x = this.toolStrip_DataControl.Left + toolstripTextBox.TextBox.Left;
            int y = this.Top + this.toolStrip_DataControl.Top + toolstripTextBox.TextBox.Top;
            formsTextBox.Location = new System.Drawing.Point(x, y);

            // Blank out any text that we might have on the ToolStripTextBox..
            formsTextBox.Text = String.Empty;

            // Show the cue...
            formsTextBox.BringToFront();
        }
        /// <summary>
        /// Does nothing when btnLookup is absent, as after ShowExtendedDataControl or
        /// ShowCalendarDataControl removed it.
        /// </summary>
        public void SetDataLookupButtonEnablement(Boolean isEnabled)
        {
            int index = this.toolStrip_DataControl.Items.IndexOfKey("btnLookup");
            if (index >= 0)
                this.toolStrip_DataControl.Items[index].Enabled = isEnabled;
        }
        /// <summary>
        /// Returns false when btnLookup has been removed, the same result as when it is disabled.
        /// </summary>
        public Boolean GetDataLookupButtonEnablement()
        {
            Boolean isEnabled = false;
            int index = this.toolStrip_DataControl.Items.IndexOfKey("btnLookup");
            if (index >= 0)
                isEnabled = this.toolStrip_DataControl.Items[index].Enabled;

            return isEnabled;
        }
        #endregion

        #region COMMAND BUTTONS...
        public void RemoveCommandButtonsToolStrip()
        {
            this.Controls.Remove(this.toolStrip_CommandButtons);
        }
        /// <summary>
        /// Removes only the named item; an unknown name is ignored.
        /// </summary>
        public void RemoveCommandButton(String buttonName)
        {
            this.RemoveCommandButton(buttonName, false);
        }
        /// <summary>
        /// With removeFollowingSeparator, the second RemoveAt takes whatever item moved into index.
        /// The caller must know the next item is the separator. For example, removing btnPaste
        /// (index 8 in the designer order) then removes btnPasteSeparator, which has shifted to 8.
        /// </summary>
        public void RemoveCommandButton(String buttonName, Boolean removeFollowingSeparator)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(buttonName);
            if (index >= 0)
            {
                this.toolStrip_CommandButtons.Items.RemoveAt(index);
                if (removeFollowingSeparator)
                    this.toolStrip_CommandButtons.Items.RemoveAt(index);       // The separator now appears at the 'index'
            }
        }
        /// <summary>
        /// In the designer order Cut, Copy, Paste and PasteSeparator sit together, so these calls
        /// remove all four. Each lookup is by name, so earlier removals do not break the later
        /// ones.
        /// </summary>
        public void RemoveButtonSet_CutCopyPaste()
        {
            this.RemoveCommandButton("btnCut");
            this.RemoveCommandButton("btnCopy");
            this.RemoveCommandButton("btnPaste", true);
        }
        /// <summary>
        /// Removes New, Recall, Find and FindSeparator, which follow btnFind in the designer order.
        /// </summary>
        public void RemoveButtonSet_NewRecallFind()
        {
            this.RemoveCommandButton("btnNew");
            this.RemoveCommandButton("btnRecall");
            this.RemoveCommandButton("btnFind", true);
        }
        /// <summary>
        /// Removes Attachments, Notes and NotesSeparator, which immediately follows btnNotes.
        /// </summary>
        public void RemoveButtonSet_AttachmentsNotes()
        {
            this.RemoveCommandButton("btnAttachments");
            this.RemoveCommandButton("btnNotes", true);
        }
        /// <summary>
        /// Each pass removes the first item whose Name is not in buttonNamesToKeep, then breaks,
        /// because removing during foreach invalidates the enumerator. The while condition rescans
        /// until nothing is left to remove. Separators go too unless their names are listed.
        /// Keeping only btnSave from the 14 designer items takes 13 passes.
        /// </summary>
        public void RemoveAllCommandButtonsExcept(params String[] buttonNamesToKeep)
        {
            // Remove all buttons in the toolstrip that do NOT
            // match a button name the caller says to keep...

            while (this.toolStrip_CommandButtons.Items.Cast<ToolStripItem>().Any(i => !buttonNamesToKeep.Contains<String>(i.Name)))
            {
                foreach (ToolStripItem item in this.toolStrip_CommandButtons.Items)
                {
                    if (!buttonNamesToKeep.Contains<String>(item.Name))
                    {
                        this.toolStrip_CommandButtons.Items.Remove(item);
                        break;
                    }
                }
            }
        }
        public void RemoveAllCommandButtons()
        {
            // Counting down keeps the remaining indexes valid as each item is removed.
            for (int index = this.toolStrip_CommandButtons.Items.Count - 1; index >= 0; index--)
            {
                this.toolStrip_CommandButtons.Items.RemoveAt(index);
            }
        }
        public void AddCommandButton(CommandButton button, String existingButtonName,
                                     InsertRelation relation = InsertRelation.InsertBefore)
        {
            // Without a separator, as the callers that name none expect.
            AddCommandButton(button, existingButtonName, relation, false);
        }

        /// <summary>
        /// Resolves the insert position from existingButtonName, maps the command through the
        /// switch, and hands the pieces to AddStandardCommandButton. For example, Calculate after
        /// btnSave (index 0) gets index 1, landing between btnSave and btnSaveSeparator. An
        /// optional trailing separator then goes to index 2.
        /// </summary>
        public void AddCommandButton(CommandButton button, String existingButtonName,
                                     InsertRelation relation, Boolean addSeparatorAfter)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(existingButtonName);
            // A missing anchor name gives -1. With InsertAfter that becomes 0, so the item goes
            // first on the strip.
            if (relation == InsertRelation.InsertAfter) index++;

            // An imageIndex of -1 marks a text-only button: AddStandardCommandButton then sets no
            // image and adds no image width.
            int imageIndex = 0;
            string buttonText = string.Empty;
            String buttonName = String.Empty;
            String toolTipText = String.Empty;
            switch (button)
            {
                case CommandButton.Period:
                    imageIndex = 0;
                    buttonName = "btnPeriod";
                    toolTipText = "Change the posting period  (Ctrl+M)";
                    break;
                case CommandButton.SaveAutoCost:
                    imageIndex = 1;
                    buttonName = "btnSaveAutoCost";
                    toolTipText = "Automatically job cost while saving this record";
                    break;
                case CommandButton.SaveSetToPay:
                    imageIndex = 2;
                    buttonName = "btnSaveSetToPay";
                    toolTipText = "Set to pay while saving this record";
                    break;
                case CommandButton.Calculate:
                    imageIndex = 3;
                    buttonName = "btnCalculate";
                    toolTipText = "Calculate record totals";
                    break;
                case CommandButton.RefreshGrid:
                    imageIndex = 4;
                    buttonName = "btnRefreshGrid";
                    toolTipText = "Refresh the grid";
                    break;
                case CommandButton.RefreshLookup:
                    // Shares image 4 with RefreshGrid; only the name and tooltip differ.
                    imageIndex = 4;
                    buttonName = "btnRefreshLookup";
                    toolTipText = "Refresh the window list";
                    break;
                case CommandButton.SpellCheck:
                    imageIndex = 5;
                    buttonName = "btnSpellCheck";
                    toolTipText = "Check the spelling of text";
                    break;
                case CommandButton.OpenFile:
                    imageIndex = 6;
                    buttonName = "btnOpenFile";
                    toolTipText = "Open a file";
                    break;
                case CommandButton.New:
                    imageIndex = 7;
                    buttonName = "btnNew";
                    toolTipText = "Enter a new record  (Ctrl+N)";
                    break;
                case CommandButton.Delete:
                    imageIndex = 8;
                    buttonName = "btnDelete";
                    toolTipText = "Delete this record";
                    break;
                case CommandButton.InsertItems:
                    imageIndex = 9;
                    buttonText = "Insert Selected Items";
                    buttonName = "btnInsertItems";
                    toolTipText = "Insert the selected items";
                    break;
                case CommandButton.InsertAll:
                    imageIndex = 10;
                    buttonText = "Insert All Items";
                    buttonName = "btnInsertAll";
                    toolTipText = "Insert all items in the list";
                    break;
                case CommandButton.ScheduleReport:
                    imageIndex = 11;
                    buttonName = "btnScheduleReport";
                    toolTipText = "Schedule this report";
                    break;
                case CommandButton.FaxReport:
                    imageIndex = 12;
                    buttonName = "btnFaxReport";
                    toolTipText = "Fax this report";
                    break;
                case CommandButton.EmailReport:
                    imageIndex = 13;
                    buttonName = "btnEmailReport";
                    toolTipText = "Email this report";
                    break;
                case CommandButton.SendToPdf:
                    imageIndex = 14;
                    buttonName = "btnSendToPdf";
                    toolTipText = "Create a PDF file of this report";
                    break;
                case CommandButton.SendToOutlook:
                    imageIndex = 15;
                    buttonName = "btnSendToOutlook";
                    toolTipText = "Send report as an Outlook email attachment";
                    break;
                case CommandButton.SendToWord:
                    imageIndex = 16;
                    buttonName = "btnSendToWord";
                    toolTipText = "Send report to Word";
                    break;
                case CommandButton.SendToExcel:
                    imageIndex = 17;
                    buttonName = "btnSendToExcel";
                    toolTipText = "Send report data to Excel";
                    break;
                case CommandButton.PrintPreview:
                    imageIndex = 18;
                    buttonName = "btnPrintPreview";
                    toolTipText = "Preview report on screen (Ctrl-V)";
                    break;
                case CommandButton.PageOrientation:
                    imageIndex = 19;
                    buttonName = "btnPageOrientation";
                    toolTipText = "";
                    break;
                case CommandButton.ModifyReport:
                    imageIndex = 20;
                    buttonText = "Modify Report";
                    buttonName = "btnModifyReport";
                    toolTipText = "Modify the report detail";
                    break;
                case CommandButton.InsertDates:
                    // Reuses image 9 from InsertItems, with its own caption.
                    imageIndex = 9;
                    buttonText = "Insert Selected Dates";
                    buttonName = "btnInsertDates";
                    toolTipText = "Insert the selected dates";
                    break;
                case CommandButton.WorkOrderNotes:
                    imageIndex = 21;
                    buttonName = "btnWorkOrderNotes";
                    toolTipText = "Enter work order notes for the current record";
                    break;
                case CommandButton.SyncWithOutlook:
                    imageIndex = 22;
                    buttonText = "Sync with Outlook";
                    buttonName = "btnSyncWithOutlook";
                    toolTipText = "Add, update or remove contacts in Outlook under the Sage 100 Contractor folder";
                    break;
                case CommandButton.FormatPhoneNumbers:
                    imageIndex = 23;
                    buttonText = "Format Phone Numbers";
                    buttonName = "btnFormatPhoneNumbers";
                    toolTipText = "Format all phone numbers in the grid using (555) 555-1212 format";
                    break;
                case CommandButton.Outdent:
                    imageIndex = 24;
                    buttonName = "btnOutdent";
                    toolTipText = "Decrease the indent level of the selected item";
                    break;
                case CommandButton.Indent:
                    imageIndex = 25;
                    buttonName = "btnIndent";
                    toolTipText = "Increase the indent level of the selected item";
                    break;
                case CommandButton.Append:
                    imageIndex = 26;
                    buttonName = "btnAppend";
                    toolTipText = "Add a new class to the end of the list";
                    break;
                case CommandButton.CollapseAll:
                    imageIndex = 27;
                    buttonName = "btnCollapseAll";
                    toolTipText = "Collapse all expanded items";
                    break;
                case MBToolBar.CommandButton.MoveTask:
                    imageIndex = 29;
                    buttonName = "btnMoveTask";
                    toolTipText = "Move tasks";
                    break;
                case MBToolBar.CommandButton.ResizeTask:
                    imageIndex = 30;
                    buttonName = "btnResizeTask";
                    toolTipText = "Resize tasks";
                    break;
                case MBToolBar.CommandButton.ToggleWorkDay:
                    imageIndex = 31;
                    buttonName = "btnToggleWorkDay";
                    toolTipText = "Toggle work days on/off, either for the whole schedule or a single task";
                    break;
                case MBToolBar.CommandButton.DrawPredecessor:
                    imageIndex = 32;
                    buttonName = "btnDrawPredecessor";
                    toolTipText = "Draw predecessors";
                    break;
                case MBToolBar.CommandButton.ZoomOut:
                    imageIndex = 33;
                    buttonName = "btnZoomOut";
                    toolTipText = "Zoom out on the dispatch board";
                    break;
                case MBToolBar.CommandButton.ZoomIn:
                    imageIndex = 34;
                    buttonName = "btnZoomIn";
                    toolTipText = "Zoom in on the dispatch board";
                    break;
                case MBToolBar.CommandButton.Pointer:
                    imageIndex = 35;
                    buttonName = "btnPointer";
                    toolTipText = "";
                    break;
                case MBToolBar.CommandButton.Font:
                    imageIndex = 36;
                    buttonName = "btnFont";
                    toolTipText = "Change the font";
                    break;
                case MBToolBar.CommandButton.Color:
                    imageIndex = 37;
                    buttonName = "btnColor";
                    toolTipText = "Change the drawing color";
                    break;
                case MBToolBar.CommandButton.AlignLeft:
                    imageIndex = 38;
                    buttonName = "btnAlignLeft";
                    toolTipText = "Align text to the left";
                    break;
                case MBToolBar.CommandButton.AlightRight:
                    imageIndex = 39;
                    buttonName = "btnAlignRight";
                    toolTipText = "Align text to the right";
                    break;
                case MBToolBar.CommandButton.DrawText:
                    imageIndex = 40;
                    buttonName = "btnDrawText";
                    toolTipText = "Add text";
                    break;
                case MBToolBar.CommandButton.DrawLine:
                    imageIndex = 41;
                    buttonName = "btnDrawLine";
                    toolTipText = "Draw lines";
                    break;
                case MBToolBar.CommandButton.DrawBox:
                    imageIndex = 42;
                    buttonName = "btnDrawBox";
                    toolTipText = "Draw boxes";
                    break;
                case MBToolBar.CommandButton.InsertPicture:
                    imageIndex = 43;
                    buttonName = "btnInsertPicture";
                    toolTipText = "Insert a picture";
                    break;
                case MBToolBar.CommandButton.DrawDetail:
                    imageIndex = 44;
                    buttonName = "btnDrawDetail";
                    toolTipText = "Create a report detail area";
                    break;
                case MBToolBar.CommandButton.PageSetup:
                    imageIndex = 45;
                    buttonName = "btnPageSetup";
                    toolTipText = "Change the page setup";
                    break;
                case MBToolBar.CommandButton.InsertField:
                    imageIndex = 46;
                    buttonName = "btnInsertField";
                    toolTipText = "Insert fields from a list";
                    break;
                case MBToolBar.CommandButton.Sort:
                    imageIndex = 47;
                    buttonName = "btnSort";
                    toolTipText = "Define grouping and sorting for the report";
                    break;
                case MBToolBar.CommandButton.Filter:
                    imageIndex = 48;
                    buttonName = "btnFilter";
                    toolTipText = "Define selection criteria for the report";
                    break;
                case MBToolBar.CommandButton.Text_OneDayView:
                    // These text-only cases all set -1, so only their captions are shown.
                    imageIndex = -1;
                    buttonText = "1 day";
                    buttonName = "btnOneDayView";
                    toolTipText = "Show only the current day for each technician";
                    break;
                case MBToolBar.CommandButton.Text_FiveDayView:
                    imageIndex = -1;
                    buttonText = "5 days";
                    buttonName = "btnFiveDayView";
                    toolTipText = "Show five days for each technician";
                    break;
                case MBToolBar.CommandButton.Text_Benefits:
                    imageIndex = -1;
                    buttonText = "Benefits";
                    buttonName = "btnBenefits";
                    toolTipText = "Edit the paygroup's benefit information";
                    break;
                case MBToolBar.CommandButton.Text_UpdateParts:
                    imageIndex = -1;
                    buttonText = "Update Parts";
                    buttonName = "btnUpdateParts";
                    toolTipText = "Update parts and billing amounts";
                    break;
                case MBToolBar.CommandButton.Text_PostDepreciation:
                    imageIndex = -1;
                    buttonText = "Post Depreciation";
                    buttonName = "btnPostDepreciation";
                    toolTipText = "Post depreciation to the ledger";
                    break;
                case MBToolBar.CommandButton.Text_ProcessElectronicReceipt:
                    imageIndex = -1;
                    buttonText = "Process and Post";
                    buttonName = "btnProcessReceipt";
                    toolTipText = "Process payment using Paya Exchange and post receipt";
                    break;
                case MBToolBar.CommandButton.Text_PostManualEntry:
                    imageIndex = -1;
                    buttonText = "Post Only";
                    buttonName = "btnPostManually";
                    toolTipText = "Post receipt without using Paya Exchange";
                    break;
                case MBToolBar.CommandButton.Text_QuickAdd:
                    // Reuses the Append image 26 but also has a caption, so its width is text
                    // width plus image width.
                    imageIndex = 26;
                    buttonText = "Quick Add";
                    buttonName = "btnQuickAdd";
                    toolTipText = "Display Quick Add entry screen (Ctrl-Q)";
                    break;
                case MBToolBar.CommandButton.UserDefinedFields:
                    imageIndex = 49;
                    buttonName = "btnUserDefinedFields";
                    toolTipText = "Enter custom fields";
                    break;
                case MBToolBar.CommandButton.AlertNotes:
                    imageIndex = 50;
                    buttonName = "btnAlertNotes";
                    toolTipText = "Enter client alert for service work orders";
                    break;
                case MBToolBar.CommandButton.SaveAndPrint:
                    imageIndex = 51;
                    buttonName = "btnSaveAndPrint";
                    toolTipText = "Save and print this record (Ctrl-A)";
                    break;
                // A separator is inserted at the target position first and index is bumped, so the
                // button lands directly after it. With addSeparatorAfter the button ends up
                // between two separators.
                case MBToolBar.CommandButton.SendDocuments:
                    //Put a separator so this button appears near the Save button and the like...
                    this.toolStrip_CommandButtons.Items.Insert(index, mbToolStripSeparator);
                    index = index + 1;
                    imageIndex = 52;
                    buttonName = "btnSendDocuments";
                    toolTipText = "Send multiple documents (email and/or print)";
                    break;
                // Reached only by values with no case above; nothing is inserted.
                default:
                    return;
            }

            this.AddStandardCommandButton(buttonName, buttonText, imageIndex, toolTipText, index);
            // index + 1 is the slot directly after the item just inserted at index.
            if (addSeparatorAfter)
                this.toolStrip_CommandButtons.Items.Insert(index + 1, mbToolStripSeparator);
        }
        /// <summary>
        /// Same position rules as AddCommandButton, but it builds a drop-down button whose menu
        /// lists dropItems in order.
        /// </summary>
        public void AddCommandDropDownButton(CommandDropDownButton button, Boolean showDropDownArrow,
                                             String existingButtonName, InsertRelation relation,
                                             Boolean addSeparatorAfter, List<String> dropItems)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(existingButtonName);
            if (relation == InsertRelation.InsertAfter) index++;

            int imageIndex = 0;
            String buttonText = String.Empty;
            String buttonName = String.Empty;
            String toolTipText = String.Empty;
            switch (button)
            {
                case CommandDropDownButton.CreateShortcut:
                    imageIndex = 28;
                    buttonText = "Create Shortcut";
                    buttonName = "dropCreateShortcut";
                    toolTipText = "Choose an Activity Center page on which to place a shortcut to the selected report";
                    break;
                default:
                    return;
            }

            this.AddStandardCommandDropDownButton(buttonName, buttonText, imageIndex, showDropDownArrow, toolTipText, index, dropItems);
            if (addSeparatorAfter)
                this.toolStrip_CommandButtons.Items.Insert(index + 1, mbToolStripSeparator);
        }
        /// <summary>
        /// Always inserts at position 0, the far left of the command strip, with the arrow shown.
        /// There is no anchor item and no trailing separator.
        /// </summary>
        public void AddCommandDropDownButton_ShortcutButtonForQueries(List<String> dropItems)
        {
            String toolTipText = "Choose an Activity Center page on which to place a shortcut to the selected query";
            this.AddStandardCommandDropDownButton("dropCreateShortcut", "Create Shortcut", 28, true, toolTipText, 0, dropItems);
        }
        /// <summary>
        /// Same position rules as AddCommandButton. It inserts a fixed-width text label whose
        /// initial text is 100% for ZoomLevel.
        /// </summary>
        public void AddCommandLabel(CommandLabel label, String existingButtonName, InsertRelation relation, Boolean addSeparatorAfter)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(existingButtonName);
            if (relation == InsertRelation.InsertAfter) index++;

            String buttonName = String.Empty;
            String text = String.Empty;
            switch (label)
            {
                case CommandLabel.ZoomLevel:
                    text = "100%";
                    buttonName = "lblZoomLevel";
                    break;
                default:
                    return;
            }

            this.AddStandardCommandLabel(buttonName, text, index);
            if (addSeparatorAfter)
                this.toolStrip_CommandButtons.Items.Insert(index + 1, mbToolStripSeparator);
        }
        /// <summary>
        /// Image-only buttons keep the square buttonSize. Captioned buttons are measured with
        /// GetPreferredSize before the Image is assigned, so the image width is added by hand. For
        /// example, a caption measuring 90 with 24-pixel images gives a width of 114 at
        /// buttonSize.Height.
        /// </summary>
        private void AddStandardCommandButton(String buttonName, String buttonText, int commandButtonImageIndex, String toolTipText, int insertIndex)
        {
            ToolStripButton button = new ToolStripButton();
            button.AutoSize = false;
            button.Size = MBToolBar.buttonSize;
            button.Name = buttonName;
            button.ToolTipText = toolTipText;
            if (buttonText.Length > 0)
            {
                button.Font = GlobalConstants.FormFont;
                button.Text = buttonText;
                int imageWidth = 0;
                if (commandButtonImageIndex > -1)
                    imageWidth = this.toolStrip_CommandButtons.ImageScalingSize.Width;
                System.Drawing.Size preferredSize = new System.Drawing.Size();                     //<WINBLUE-5251/>
                preferredSize = button.GetPreferredSize(preferredSize);           //<WINBLUE-5251/>
                button.Size = new System.Drawing.Size(preferredSize.Width + imageWidth, MBToolBar.buttonSize.Height);  //<WINBLUE-5251/>
            }
            if (commandButtonImageIndex > -1)
                button.Image = this.imageList_CommandButtons.Images[commandButtonImageIndex];
            this.toolStrip_CommandButtons.Items.Insert(insertIndex, button);
            button = null;
        }
        /// <summary>
        /// Drop items become plain text entries in list order. Width is the measured text width
        /// plus the image width. The image is looked up unconditionally, so commandButtonImageIndex
        /// must be a valid index into imageList_CommandButtons.
        /// </summary>
        private void AddStandardCommandDropDownButton(String buttonName, String buttonText, int commandButtonImageIndex, Boolean showDropDownArrow,
                                                      String toolTipText, int insertIndex, List<String> dropItems)
        {
            ToolStripDropDownButton dropButton = new ToolStripDropDownButton();
            dropButton.AutoSize = false;
            dropButton.Font = GlobalConstants.FormFont;
            dropButton.Size = MBToolBar.buttonSize;
            dropButton.Name = buttonName;
            dropButton.Text = buttonText;
            dropButton.ToolTipText = toolTipText;
            dropButton.ShowDropDownArrow = showDropDownArrow;

            foreach (String item in dropItems)
            {
                dropButton.DropDownItems.Add(item);
            }

            int imageWidth = 0;
            if (commandButtonImageIndex > -1)
                imageWidth = this.toolStrip_CommandButtons.ImageScalingSize.Width;
            System.Drawing.Size preferredSize = new System.Drawing.Size();                    //<WINBLUE-5251/>
            preferredSize = dropButton.GetPreferredSize(preferredSize);           //<WINBLUE-5251/>
            dropButton.Size = new System.Drawing.Size(preferredSize.Width + imageWidth, MBToolBar.buttonSize.Height); //<WINBLUE-5251/>
            dropButton.Image = this.imageList_CommandButtons.Images[commandButtonImageIndex];

            this.toolStrip_CommandButtons.Items.Insert(insertIndex, dropButton);
            dropButton = null;
        }
        /// <summary>
        /// A text-only label with no tooltip, sized to its text at FormFont and to the shared
        /// button height.
        /// </summary>
        private void AddStandardCommandLabel(String buttonName, String buttonText, int insertIndex)
        {
            ToolStripLabel label = new ToolStripLabel();
            label.AutoSize = false;
            label.Font = GlobalConstants.FormFont;
            label.Name = buttonName;
            label.Text = buttonText;
            label.ToolTipText = String.Empty;
            label.DisplayStyle = ToolStripItemDisplayStyle.Text;
            System.Drawing.Size preferredSize = new System.Drawing.Size();                      //<WINBLUE-5251/>
            preferredSize = label.GetPreferredSize(preferredSize);          //<WINBLUE-5251/>
            label.Size = new System.Drawing.Size(preferredSize.Width, MBToolBar.buttonSize.Height);           //<WINBLUE-5251/>
            this.toolStrip_CommandButtons.Items.Insert(insertIndex, label);
            label = null;
        }
        /// <summary>
        /// Shows or hides the print, attachments and custom-field commands and the lookup and
        /// shortcut navigation items together. Names not on a strip are skipped.
        /// </summary>
        public void HideShowButtonsFor9_5(Boolean isVisible)
        {
            String[] commandButtonsToHide = { "btnPrint", "btnAttachments", "btnUserDefinedFields" };
            foreach (ToolStripItem item in this.toolStrip_CommandButtons.Items)
            {
                if (commandButtonsToHide.Contains<String>(item.Name))
                {
                    // Indexing by name reaches the same item the loop holds, as long as names on
                    // the strip are unique.
                    this.toolStrip_CommandButtons.Items[item.Name].Visible = isVisible;
                }
            }

            String[] dataButtonsToHide = { "btnLookup", "btnShortcut" };
            foreach (ToolStripItem item in this.toolStrip_DataControl.Items)
            {
                if (dataButtonsToHide.Contains<String>(item.Name))
                {
                    this.toolStrip_DataControl.Items[item.Name].Visible = isVisible;
                }
            }

            // Runs for both hide and show, so the record box width is recomputed either way.
            Resize9_5DataControl();
        }
        /// <summary>
        /// Widens the record box to fill the gap up to 32 scaled pixels short of the command strip,
        /// capped at 660 scaled. At factor 1.0: width 78, data strip Right 300, command Left 506
        /// gives 78 - (300 - 506 + 32) = 252, and Math.Min(660, 252) = 252.
        /// </summary>
        public void Resize9_5DataControl()
        {
            // Make the record number textbox wider to accomodate the text...
            this.toolStrip_DataControl.Items["txtRecordNumber"].Width = Math.Min((int)(660d * GlobalConstants.dpiFactor),
                 this.toolStrip_DataControl.Items["txtRecordNumber"].Width - (this.toolStrip_DataControl.Right - this.toolStrip_CommandButtons.Left + (int)(32 * GlobalConstants.dpiFactor)));
        }
        /// <summary>
        /// Same gap computation, with the cap at 560 scaled. At factor 1.0 a gap that would allow
        /// 800 is held to 560.
        /// </summary>
        public void ResizeJobDataControl()
        {
            this.toolStrip_DataControl.Items["txtRecordNumber"].Width = Math.Min((int)(560d * GlobalConstants.dpiFactor),
                this.toolStrip_DataControl.Items["txtRecordNumber"].Width - (this.toolStrip_DataControl.Right - this.toolStrip_CommandButtons.Left + (int)(32 * GlobalConstants.dpiFactor)));
        }
        #endregion

        #region FONT BUTTONS...
        /// <summary>
        /// Left 0 is the same left position the designer gives the navigation strip.
        /// </summary>
        public void ShowFontControl()
        {
            this.toolStrip_FontControl.Enabled = true;
            this.toolStrip_FontControl.Visible = true;
            this.toolStrip_FontControl.Left = 0;
        }
        #endregion

        #region POST PERIOD BUTTON
        /// <summary>
        /// Parses the text before the tab in btnPeriod's Tag, so "7&lt;tab&gt;year" yields 7.
        /// SetPostingPeriodOnButton must have set the Tag first.
        /// </summary>
        public int GetPeriodNumberFromButton()
        {
            String tagValue = (String)this.toolStrip_CommandButtons.Items["btnPeriod"].Tag;
            String periodValue = tagValue.Substring(0, tagValue.IndexOf("\t"));
            return Int32.Parse(periodValue);
        }
        /// <summary>
        /// The same leading substring as GetPeriodNumberFromButton, returned as text without
        /// parsing.
        /// </summary>
        public String GetPostingPeriodFromButton()
        {
            String tagValue = (String)this.toolStrip_CommandButtons.Items["btnPeriod"].Tag;
            return tagValue.Substring(0, tagValue.IndexOf("\t"));
        }
        /// <summary>
        /// Returns everything after the first tab, which is the year part written by
        /// SetPostingPeriodOnButton.
        /// </summary>
        public String GetPostingYearFromButton()
        {
            String tagValue = (String)this.toolStrip_CommandButtons.Items["btnPeriod"].Tag;
            return tagValue.Substring(tagValue.IndexOf("\t") + 1);
        }
        public int GetPostingYearNumberFromButton()
        {
            String tagValue = (String)this.toolStrip_CommandButtons.Items["btnPeriod"].Tag;
            String yearValue = tagValue.Substring(tagValue.IndexOf("\t") + 1);
            return Int32.Parse(yearValue);
        }
        /// <summary>
        /// values[0] is the period and values[1] the fiscal year, the order in which
        /// SetPostingPeriodOnButton writes them.
        /// </summary>
        public void GetPeriodAndYearFromButton(out int period, out int fiscalYear)
        {
            String tagValue = (String)this.toolStrip_CommandButtons.Items["btnPeriod"].Tag;
            String[] values = tagValue.Split('\t');
            period = Int32.Parse(values[0]);
            fiscalYear = Int32.Parse(values[1]);
        }
        /// <summary>
        /// Parses the Tag and asks PeriodHelper for the calendar month and year of that period over
        /// the caller's connection. It passes true as the last argument, where
        /// SetPostingPeriodOnButton passes false. The overload below does the same within a
        /// transaction.
        /// </summary>
        public String GetPostingMonthAndYearFromButton(NorveTor.SQL.Connection connection)
        {
            // Split the period value (eg 12    2004)
            String tagValue = (String)this.toolStrip_CommandButtons.Items["btnPeriod"].Tag;
            String[] values = tagValue.Split('\t');
            int period = Int32.Parse(values[0]);
            int fiscalYear = Int32.Parse(values[1]);
            return PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, fiscalYear, period, true);
        }
        public String GetPostingMonthAndYearFromButton(NorveTor.SQL.Transaction transaction)
        {
            // Split the period value (eg 12    2004)
            String tagValue = (String)this.toolStrip_CommandButtons.Items["btnPeriod"].Tag;
            String[] values = tagValue.Split('\t');
            int period = Int32.Parse(values[0]);
            int fiscalYear = Int32.Parse(values[1]);
            return PeriodHelper.GetCalendarMonthAndYearForPeriod(transaction, fiscalYear, period, true);
        }
        #endregion

        /// <summary>
        /// buttonName must exist on the command strip, since the index is used without a check. The
        /// same holds for GetCommandButtonEnablement.
        /// </summary>
        public Boolean GetCommandButtonVisibility(String buttonName)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(buttonName);
            return this.toolStrip_CommandButtons.Items[index].Visible;
        }
        public Boolean GetCommandButtonEnablement(String buttonName)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(buttonName);
            return this.toolStrip_CommandButtons.Items[index].Enabled;
        }
        /// <summary>
        /// Missing names are ignored, so callers can toggle buttons that a given layout has
        /// removed.
        /// </summary>
        public void SetCommandButtonEnablement(String buttonName, Boolean isEnabled)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(buttonName);
            if (index >= 0) this.toolStrip_CommandButtons.Items[index].Enabled = isEnabled;
        }
        public void SetCommandButtonVisibility(String buttonName, Boolean isVisible)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(buttonName);
            if (index >= 0) this.toolStrip_CommandButtons.Items[index].Visible = isVisible;
        }
        /// <summary>
        /// With includeSeparatorAfter, whatever item follows the named one gets the same
        /// visibility, if one exists. Hiding btnFind this way also hides btnFindSeparator.
        /// </summary>
        public void SetCommandButtonVisibility(String buttonName, Boolean isVisible, Boolean includeSeparatorAfter)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(buttonName);
            if (index >= 0) this.toolStrip_CommandButtons.Items[index].Visible = isVisible;
            if ((includeSeparatorAfter) && (index >= 0) && (index + 1 < this.toolStrip_CommandButtons.Items.Count))
                this.toolStrip_CommandButtons.Items[index + 1].Visible = isVisible;
        }
        /// <summary>
        /// Ignored when the name is missing.
        /// </summary>
        public void SetCommandButtonToolTip(String buttonName, string toolTipText)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(buttonName);
            if (index >= 0) this.toolStrip_CommandButtons.Items[index].ToolTipText = toolTipText;
        }
        /// <summary>
        /// AutoSize stays off, so the label keeps the width measured when it was created rather
        /// than resizing to the new text.
        /// </summary>
        public void SetCommandLabelText(String labelName, String text)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(labelName);
            if (index >= 0)
            {
                this.toolStrip_CommandButtons.Items[index].AutoSize = false;
                this.toolStrip_CommandButtons.Items[index].Text = text;
            }
        }
        /// <summary>
        /// Gives a checked-button group: the active button is checked and each listed non-active
        /// one unchecked. Missing names and items that are not ToolStripButton are skipped. Buttons
        /// in neither list keep their state.
        /// </summary>
        public void UpdateCommandActiveState(String activeButtonName, String[] nonActiveButtonNames)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(activeButtonName);
            if (index >= 0)
            {
                if (this.toolStrip_CommandButtons.Items[index] is ToolStripButton)
                {
                    ((ToolStripButton)this.toolStrip_CommandButtons.Items[index]).Checked = true;
                }
            }

            foreach (String name in nonActiveButtonNames)
            {
                index = this.toolStrip_CommandButtons.Items.IndexOfKey(name);
                if (index >= 0)
                {
                    if (this.toolStrip_CommandButtons.Items[index] is ToolStripButton)
                    {
                        ((ToolStripButton)this.toolStrip_CommandButtons.Items[index]).Checked = false;
                    }
                }
            }
        }
        /// <summary>
        /// Returns false for a missing name or a non-button item, as well as for an unchecked
        /// button.
        /// </summary>
        public Boolean IsCommandButtonActive(String buttonName)
        {
            Boolean isActive = false;
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey(buttonName);
            if (index >= 0)
            {
                if (this.toolStrip_CommandButtons.Items[index] is ToolStripButton)
                {
                    isActive = ((ToolStripButton)this.toolStrip_CommandButtons.Items[index]).Checked;
                }
            }

            return isActive;
        }
        /// <summary>
        /// Updates btnPeriod's image, tooltip and Tag for the given period and fiscal year. Nothing
        /// happens when btnPeriod is not on the strip.
        /// </summary>
        public void SetPostingPeriodOnButton(int period, int year)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey("btnPeriod");
            if (index >= 0)
            {
                // A connection is opened on each call and released by the using block.
                using (NorveTor.SQL.Connection database = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The plain image and default tooltip appear only for the default period in
                    // the current fiscal year. Any other period or year gets the yellow image and
                    // a tooltip naming the period, year and calendar month.
                    if ((period == LedgerProps.DefaultPeriod) && (year == PeriodHelper.GetCurrentFiscalYear(database)))
                    {
                        // The image index is the period itself. Both period lists hold 13 images
                        // keyed 0 to 12, so period must fall in 0..12.
                        this.toolStrip_CommandButtons.Items[index].Image = this.imageList_Periods.Images[period];
                        this.toolStrip_CommandButtons.Items[index].ToolTipText = "Change the posting period  (Ctrl+M)";
                    }
                    else
                    {
                        this.toolStrip_CommandButtons.Items[index].Image = this.imageList_Periods_Yellow.Images[period];
                        this.toolStrip_CommandButtons.Items[index].ToolTipText = "Posting period is " + period.ToString() + "\n" +
                            "of fiscal year " + year.ToString() + ".\n" +
                            "(" + PeriodHelper.GetCalendarMonthAndYearForPeriod(database, year, period, false) + ")";
                    }

                    // Written in both branches. The Get*FromButton methods split this text on the
                    // tab.
                    this.toolStrip_CommandButtons.Items[index].Tag = period.ToString() + "\t" + year.ToString();
                }
            }
        }
        /// <summary>
        /// Image 1 is the notes-exist image and 0 the empty one, per the designer keys of
        /// imageList_Notes. The tooltip says Edit or Enter to match.
        /// </summary>
        public void SetNotesImage(Boolean hasNotes)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey("btnNotes");
            if (index >= 0)
            {
                if (hasNotes)
                {
                    this.toolStrip_CommandButtons.Items[index].Image = this.imageList_Notes.Images[1];
                    this.toolStrip_CommandButtons.Items[index].ToolTipText = "Edit notes for this record";
                }
                else
                {
                    this.toolStrip_CommandButtons.Items[index].Image = this.imageList_Notes.Images[0];
                    this.toolStrip_CommandButtons.Items[index].ToolTipText = "Enter notes for this record";
                }
            }
        }
        /// <summary>
        /// Same two-image pattern as SetNotesImage, using imageList_WorkOrderNotes.
        /// </summary>
        public void SetWorkOrderNotesImage(Boolean hasNotes)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey("btnWorkOrderNotes");
            if (index >= 0)
            {
                if (hasNotes)
                {
                    this.toolStrip_CommandButtons.Items[index].Image = this.imageList_WorkOrderNotes.Images[1];
                    this.toolStrip_CommandButtons.Items[index].ToolTipText = "Edit work order notes for the current record";
                }
                else
                {
                    this.toolStrip_CommandButtons.Items[index].Image = this.imageList_WorkOrderNotes.Images[0];
                    this.toolStrip_CommandButtons.Items[index].ToolTipText = "Enter work order notes for the current record";
                }
            }
        }
        /// <summary>
        /// Same two-image pattern, using imageList_AlertNotes.
        /// </summary>
        public void SetAlertNotesImage(Boolean hasNotes)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey("btnAlertNotes");
            if (index >= 0)
            {
                if (hasNotes)
                {
                    this.toolStrip_CommandButtons.Items[index].Image = this.imageList_AlertNotes.Images[1];
                    this.toolStrip_CommandButtons.Items[index].ToolTipText = "Edit client alert for service work orders";
                }
                else
                {
                    this.toolStrip_CommandButtons.Items[index].Image = this.imageList_AlertNotes.Images[0];
                    this.toolStrip_CommandButtons.Items[index].ToolTipText = "Enter client alert for service work orders";
                }
            }
        }
        /// <summary>
        /// Changes only the image; the designer tooltip is left as it is.
        /// </summary>
        public void SetAttachmentsImage(Boolean hasAttachments)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey("btnAttachments");
            if (index >= 0)
            {
                if (hasAttachments)
                {
                    this.toolStrip_CommandButtons.Items[index].Image = this.imageList_Attachments.Images[1];
                }
                else
                {
                    this.toolStrip_CommandButtons.Items[index].Image = this.imageList_Attachments.Images[0];
                }
            }
        }
        public void SetPageOrientationImage(PageOrientation pageOrientation)
        {
            int index = this.toolStrip_CommandButtons.Items.IndexOfKey("btnPageOrientation");
            if (index >= 0)
            {
                if (pageOrientation == PageOrientation.Portrait)
                {
                    this.toolStrip_CommandButtons.Items[index].Image = this.imageList_PageOrientation.Images[0];
                }
                else
                {
                    this.toolStrip_CommandButtons.Items[index].Image = this.imageList_PageOrientation.Images[1];
                }
            }
        }
        #endregion

        /// <summary>
        /// Clears the tooltip of any clicked item on the navigation strip, including items added at
        /// run time. After its first click, an item shows no tooltip until code sets one again.
        /// </summary>
        private void toolStrip_DataControl_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            e.ClickedItem.ToolTipText = String.Empty;
        }

        #region Component Designer generated code
        /// <summary>
        /// Creates the panel and the three strips with their designer items and loads every image
        /// list from resources. Later methods depend on the orders set here: navigation items are
        /// First, Previous, record box, Lookup, Next, Last, and command images 0 to 52 match the
        /// indexes used in AddCommandButton's switch.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MBToolBar));
            this.panelToolStripHolder = new System.Windows.Forms.Panel();
            this.toolStrip_FontControl = new System.Windows.Forms.ToolStrip();
            this.btnBold = new System.Windows.Forms.ToolStripButton();
            this.btnItalic = new System.Windows.Forms.ToolStripButton();
            this.btnUnderline = new System.Windows.Forms.ToolStripButton();
            this.toolStrip_DataControl = new System.Windows.Forms.ToolStrip();
            this.btnFirst = new System.Windows.Forms.ToolStripButton();
            this.btnPrevious = new System.Windows.Forms.ToolStripButton();
            this.txtRecordNumber = new System.Windows.Forms.ToolStripTextBox();
            this.btnLookup = new System.Windows.Forms.ToolStripButton();
            this.btnNext = new System.Windows.Forms.ToolStripButton();
            this.btnLast = new System.Windows.Forms.ToolStripButton();
            this.toolStrip_CommandButtons = new System.Windows.Forms.ToolStrip();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnSaveSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.btnNew = new System.Windows.Forms.ToolStripButton();
            this.btnRecall = new System.Windows.Forms.ToolStripButton();
            this.btnFind = new System.Windows.Forms.ToolStripButton();
            this.btnFindSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.btnCut = new System.Windows.Forms.ToolStripButton();
            this.btnCopy = new System.Windows.Forms.ToolStripButton();
            this.btnPaste = new System.Windows.Forms.ToolStripButton();
            this.btnPasteSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.btnAttachments = new System.Windows.Forms.ToolStripButton();
            this.btnNotes = new System.Windows.Forms.ToolStripButton();
            this.btnNotesSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.imageList_CommandButtons = new System.Windows.Forms.ImageList(this.components);
            this.imageList_DataControl = new System.Windows.Forms.ImageList(this.components);
            this.imageList_Periods = new System.Windows.Forms.ImageList(this.components);
            this.imageList_Periods_Yellow = new System.Windows.Forms.ImageList(this.components);
            this.imageList_Attachments = new System.Windows.Forms.ImageList(this.components);
            this.imageList_Notes = new System.Windows.Forms.ImageList(this.components);
            this.imageList_PageOrientation = new System.Windows.Forms.ImageList(this.components);
            this.imageList_WorkOrderNotes = new System.Windows.Forms.ImageList(this.components);
            this.imageList_AlertNotes = new System.Windows.Forms.ImageList(this.components);
            this.panelToolStripHolder.SuspendLayout();
            this.toolStrip_FontControl.SuspendLayout();
            this.toolStrip_DataControl.SuspendLayout();
            this.toolStrip_CommandButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelToolStripHolder
            // 
            this.panelToolStripHolder.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panelToolStripHolder.Controls.Add(this.toolStrip_FontControl);
            this.panelToolStripHolder.Controls.Add(this.toolStrip_DataControl);
            this.panelToolStripHolder.Controls.Add(this.toolStrip_CommandButtons);
            this.panelToolStripHolder.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelToolStripHolder.Location = new System.Drawing.Point(0, 0);
            this.panelToolStripHolder.Name = "panelToolStripHolder";
            this.panelToolStripHolder.Size = new System.Drawing.Size(761, 26);
            this.panelToolStripHolder.TabIndex = 147;
            // 
            // toolStrip_FontControl
            // 
            this.toolStrip_FontControl.AllowMerge = false;
            this.toolStrip_FontControl.BackColor = System.Drawing.SystemColors.MenuBar;
            this.toolStrip_FontControl.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_FontControl.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_FontControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnBold,
            this.btnItalic,
            this.btnUnderline});
            this.toolStrip_FontControl.Location = new System.Drawing.Point(270, 1);
            this.toolStrip_FontControl.Name = "toolStrip_FontControl";
            this.toolStrip_FontControl.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip_FontControl.Size = new System.Drawing.Size(72, 25);
            this.toolStrip_FontControl.TabIndex = 146;
            this.toolStrip_FontControl.Text = "toolStrip1";
            // 
            // btnBold
            // 
            this.btnBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBold.Image = ((System.Drawing.Image)(resources.GetObject("btnBold.Image")));
            this.btnBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBold.Name = "btnBold";
            this.btnBold.Size = new System.Drawing.Size(23, 22);
            this.btnBold.ToolTipText = "Make the selected text bold";
            // 
            // btnItalic
            // 
            this.btnItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnItalic.Image = ((System.Drawing.Image)(resources.GetObject("btnItalic.Image")));
            this.btnItalic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnItalic.Name = "btnItalic";
            this.btnItalic.Size = new System.Drawing.Size(23, 22);
            this.btnItalic.ToolTipText = "Italicize the selected text";
            // 
            // btnUnderline
            // 
            this.btnUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnUnderline.Image = ((System.Drawing.Image)(resources.GetObject("btnUnderline.Image")));
            this.btnUnderline.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUnderline.Name = "btnUnderline";
            this.btnUnderline.Size = new System.Drawing.Size(23, 22);
            this.btnUnderline.ToolTipText = "Underline the selected text";
            // 
            // toolStrip_DataControl
            // 
            this.toolStrip_DataControl.AllowMerge = false;
            this.toolStrip_DataControl.BackColor = System.Drawing.SystemColors.MenuBar;
            this.toolStrip_DataControl.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_DataControl.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_DataControl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnFirst,
            this.btnPrevious,
            this.txtRecordNumber,
            this.btnLookup,
            this.btnNext,
            this.btnLast});
            this.toolStrip_DataControl.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip_DataControl.Location = new System.Drawing.Point(0, 1);
            this.toolStrip_DataControl.Name = "toolStrip_DataControl";
            this.toolStrip_DataControl.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip_DataControl.Size = new System.Drawing.Size(194, 26);
            this.toolStrip_DataControl.TabIndex = 143;
            this.toolStrip_DataControl.Text = "toolStrip1";
            this.toolStrip_DataControl.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip_DataControl_ItemClicked);
            // 
            // btnFirst
            // 
            this.btnFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFirst.Image = ((System.Drawing.Image)(resources.GetObject("btnFirst.Image")));
            this.btnFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(23, 20);
            this.btnFirst.ToolTipText = "Display the first record  (Alt+UpArrow)";
            // 
            // btnPrevious
            // 
            this.btnPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPrevious.Image = ((System.Drawing.Image)(resources.GetObject("btnPrevious.Image")));
            this.btnPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(23, 20);
            this.btnPrevious.ToolTipText = "Display the previous record  (Alt+LeftArrow)";
            // 
            // txtRecordNumber
            // 
            this.txtRecordNumber.AutoSize = false;
            this.txtRecordNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRecordNumber.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtRecordNumber.Margin = new System.Windows.Forms.Padding(0, 1, 0, 2);
            this.txtRecordNumber.Name = "txtRecordNumber";
            this.txtRecordNumber.Size = new System.Drawing.Size(78, 23);
            // 
            // btnLookup
            // 
            this.btnLookup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLookup.Image = ((System.Drawing.Image)(resources.GetObject("btnLookup.Image")));
            this.btnLookup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLookup.Name = "btnLookup";
            this.btnLookup.Size = new System.Drawing.Size(23, 20);
            this.btnLookup.ToolTipText = "Display lookup window";
            // 
            // btnNext
            // 
            this.btnNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(23, 20);
            this.btnNext.ToolTipText = "Display the next record  (Alt+RightArrow)";
            // 
            // btnLast
            // 
            this.btnLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnLast.Image = ((System.Drawing.Image)(resources.GetObject("btnLast.Image")));
            this.btnLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(23, 20);
            this.btnLast.ToolTipText = "Display the last record  (Alt+DownArrow)";
            // 
            // toolStrip_CommandButtons
            // 
            this.toolStrip_CommandButtons.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.toolStrip_CommandButtons.BackColor = System.Drawing.SystemColors.MenuBar;
            this.toolStrip_CommandButtons.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_CommandButtons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_CommandButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnSaveSeparator,
            this.btnNew,
            this.btnRecall,
            this.btnFind,
            this.btnFindSeparator,
            this.btnCut,
            this.btnCopy,
            this.btnPaste,
            this.btnPasteSeparator,
            this.btnAttachments,
            this.btnNotes,
            this.btnNotesSeparator,
            this.btnPrint});
            this.toolStrip_CommandButtons.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip_CommandButtons.Location = new System.Drawing.Point(506, 1);
            this.toolStrip_CommandButtons.Name = "toolStrip_CommandButtons";
            this.toolStrip_CommandButtons.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip_CommandButtons.Size = new System.Drawing.Size(255, 23);
            this.toolStrip_CommandButtons.TabIndex = 145;
            this.toolStrip_CommandButtons.Text = "toolStrip2";
            // 
            // btnSave
            // 
            this.btnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(23, 20);
            this.btnSave.ToolTipText = "Save this record  (Ctrl+S)";
            // 
            // btnSaveSeparator
            // 
            this.btnSaveSeparator.Name = "btnSaveSeparator";
            this.btnSaveSeparator.Size = new System.Drawing.Size(6, 23);
            // 
            // btnNew
            // 
            this.btnNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNew.Image = ((System.Drawing.Image)(resources.GetObject("btnNew.Image")));
            this.btnNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(23, 20);
            this.btnNew.ToolTipText = "Enter a new record  (Ctrl+N)";
            // 
            // btnRecall
            // 
            this.btnRecall.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRecall.Image = ((System.Drawing.Image)(resources.GetObject("btnRecall.Image")));
            this.btnRecall.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRecall.Name = "btnRecall";
            this.btnRecall.Size = new System.Drawing.Size(23, 20);
            this.btnRecall.ToolTipText = "Recall the last displayed record  (Ctrl+R)";
            // 
            // btnFind
            // 
            this.btnFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnFind.Image = ((System.Drawing.Image)(resources.GetObject("btnFind.Image")));
            this.btnFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(23, 20);
            this.btnFind.ToolTipText = "Find records  (Ctrl+F)";
            // 
            // btnFindSeparator
            // 
            this.btnFindSeparator.Name = "btnFindSeparator";
            this.btnFindSeparator.Size = new System.Drawing.Size(6, 23);
            // 
            // btnCut
            // 
            this.btnCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCut.Image = ((System.Drawing.Image)(resources.GetObject("btnCut.Image")));
            this.btnCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCut.Name = "btnCut";
            this.btnCut.Size = new System.Drawing.Size(23, 20);
            this.btnCut.ToolTipText = "Delete this record";
            // 
            // btnCopy
            // 
            this.btnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnCopy.Image")));
            this.btnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(23, 20);
            this.btnCopy.ToolTipText = "Copy this record";
            // 
            // btnPaste
            // 
            this.btnPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPaste.Image = ((System.Drawing.Image)(resources.GetObject("btnPaste.Image")));
            this.btnPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(23, 20);
            this.btnPaste.ToolTipText = "Paste a record";
            // 
            // btnPasteSeparator
            // 
            this.btnPasteSeparator.Name = "btnPasteSeparator";
            this.btnPasteSeparator.Size = new System.Drawing.Size(6, 23);
            // 
            // btnAttachments
            // 
            this.btnAttachments.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAttachments.Image = ((System.Drawing.Image)(resources.GetObject("btnAttachments.Image")));
            this.btnAttachments.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAttachments.Name = "btnAttachments";
            this.btnAttachments.Size = new System.Drawing.Size(23, 20);
            this.btnAttachments.ToolTipText = "Attach documents (files) or link web pages to this record";
            // 
            // btnNotes
            // 
            this.btnNotes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnNotes.Image = ((System.Drawing.Image)(resources.GetObject("btnNotes.Image")));
            this.btnNotes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNotes.Name = "btnNotes";
            this.btnNotes.Size = new System.Drawing.Size(23, 20);
            this.btnNotes.ToolTipText = "Enter notes for this record";
            // 
            // btnNotesSeparator
            // 
            this.btnNotesSeparator.Name = "btnNotesSeparator";
            this.btnNotesSeparator.Size = new System.Drawing.Size(6, 23);
            // 
            // btnPrint
            // 
            this.btnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(23, 20);
            this.btnPrint.ToolTipText = "Print records  (Ctrl+P)";
            // 
            // imageList_CommandButtons
            // 
            this.imageList_CommandButtons.Images.AddStrip((System.Drawing.Image)resources.GetObject("imageList_CommandButtons.ImageStream"));
            this.imageList_CommandButtons.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList_CommandButtons.Images.SetKeyName(0, "Period_Empty.png");
            this.imageList_CommandButtons.Images.SetKeyName(1, "SaveAutoCost.png");
            this.imageList_CommandButtons.Images.SetKeyName(2, "SaveSetToPay.png");
            this.imageList_CommandButtons.Images.SetKeyName(3, "Calculate.png");
            this.imageList_CommandButtons.Images.SetKeyName(4, "Refresh.png");
            this.imageList_CommandButtons.Images.SetKeyName(5, "SpellCheck.png");
            this.imageList_CommandButtons.Images.SetKeyName(6, "Open.png");
            this.imageList_CommandButtons.Images.SetKeyName(7, "New.png");
            this.imageList_CommandButtons.Images.SetKeyName(8, "Delete.png");
            this.imageList_CommandButtons.Images.SetKeyName(9, "InsertSelected.png");
            this.imageList_CommandButtons.Images.SetKeyName(10, "InsertAll.png");
            this.imageList_CommandButtons.Images.SetKeyName(11, "Calendar.png");
            this.imageList_CommandButtons.Images.SetKeyName(12, "Fax.png");
            this.imageList_CommandButtons.Images.SetKeyName(13, "Email.png");
            this.imageList_CommandButtons.Images.SetKeyName(14, "Acrobat.png");
            this.imageList_CommandButtons.Images.SetKeyName(15, "Outlook.png");
            this.imageList_CommandButtons.Images.SetKeyName(16, "Word.png");
            this.imageList_CommandButtons.Images.SetKeyName(17, "Excel.png");
            this.imageList_CommandButtons.Images.SetKeyName(18, "Preview.png");
            this.imageList_CommandButtons.Images.SetKeyName(19, "Portrait.png");
            this.imageList_CommandButtons.Images.SetKeyName(20, "ModifyReport.png");
            this.imageList_CommandButtons.Images.SetKeyName(21, "WorkOrderNote_Empty.png");
            this.imageList_CommandButtons.Images.SetKeyName(22, "Synchronize.png");
            this.imageList_CommandButtons.Images.SetKeyName(23, "Phone.png");
            this.imageList_CommandButtons.Images.SetKeyName(24, "Outdent.png");
            this.imageList_CommandButtons.Images.SetKeyName(25, "Indent.png");
            this.imageList_CommandButtons.Images.SetKeyName(26, "Append.png");
            this.imageList_CommandButtons.Images.SetKeyName(27, "CollapseAll.png");
            this.imageList_CommandButtons.Images.SetKeyName(28, "CreateShortcut.png");
            this.imageList_CommandButtons.Images.SetKeyName(29, "MoveTask.png");
            this.imageList_CommandButtons.Images.SetKeyName(30, "ResizeTask.png");
            this.imageList_CommandButtons.Images.SetKeyName(31, "ToggleWorkDay.png");
            this.imageList_CommandButtons.Images.SetKeyName(32, "DrawPredecessors.png");
            this.imageList_CommandButtons.Images.SetKeyName(33, "ZoomOut.png");
            this.imageList_CommandButtons.Images.SetKeyName(34, "ZoomIn.png");
            this.imageList_CommandButtons.Images.SetKeyName(35, "Pointer.png");
            this.imageList_CommandButtons.Images.SetKeyName(36, "Font.png");
            this.imageList_CommandButtons.Images.SetKeyName(37, "Color.png");
            this.imageList_CommandButtons.Images.SetKeyName(38, "AlignLeft.png");
            this.imageList_CommandButtons.Images.SetKeyName(39, "AlignRight.png");
            this.imageList_CommandButtons.Images.SetKeyName(40, "DrawText.png");
            this.imageList_CommandButtons.Images.SetKeyName(41, "DrawLine.png");
            this.imageList_CommandButtons.Images.SetKeyName(42, "DrawBox.png");
            this.imageList_CommandButtons.Images.SetKeyName(43, "Picture.png");
            this.imageList_CommandButtons.Images.SetKeyName(44, "DrawDetailArea.png");
            this.imageList_CommandButtons.Images.SetKeyName(45, "PageSetup.png");
            this.imageList_CommandButtons.Images.SetKeyName(46, "InsertField.png");
            this.imageList_CommandButtons.Images.SetKeyName(47, "Sort.png");
            this.imageList_CommandButtons.Images.SetKeyName(48, "Filter.png");
            this.imageList_CommandButtons.Images.SetKeyName(49, "UserDefFields.png");
            this.imageList_CommandButtons.Images.SetKeyName(50, "AlertNote_Empty.png");
            this.imageList_CommandButtons.Images.SetKeyName(51, "Save_Print.png");
            this.imageList_CommandButtons.Images.SetKeyName(52, "SendDocuments.png");
            // 
            // imageList_DataControl
            // 
            this.imageList_DataControl.Images.AddStrip((System.Drawing.Image)resources.GetObject("imageList_DataControl.ImageStream"));
            this.imageList_DataControl.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList_DataControl.Images.SetKeyName(0, "dataFirst");
            this.imageList_DataControl.Images.SetKeyName(1, "dataPreviousPage");
            this.imageList_DataControl.Images.SetKeyName(2, "dataPrevious");
            this.imageList_DataControl.Images.SetKeyName(3, "dataLookup");
            this.imageList_DataControl.Images.SetKeyName(4, "dataNext");
            this.imageList_DataControl.Images.SetKeyName(5, "dataNextPage");
            this.imageList_DataControl.Images.SetKeyName(6, "dataLast");
            // 
            // imageList_Periods
            // 
            this.imageList_Periods.Images.AddStrip((System.Drawing.Image)resources.GetObject("imageList_Periods.ImageStream"));
            this.imageList_Periods.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList_Periods.Images.SetKeyName(0, "Peroid0.png");
            this.imageList_Periods.Images.SetKeyName(1, "Period1.png");
            this.imageList_Periods.Images.SetKeyName(2, "Period2.png");
            this.imageList_Periods.Images.SetKeyName(3, "Period3.png");
            this.imageList_Periods.Images.SetKeyName(4, "Period4.png");
            this.imageList_Periods.Images.SetKeyName(5, "Period5.png");
            this.imageList_Periods.Images.SetKeyName(6, "Period6.png");
            this.imageList_Periods.Images.SetKeyName(7, "Period7.png");
            this.imageList_Periods.Images.SetKeyName(8, "Period8.png");
            this.imageList_Periods.Images.SetKeyName(9, "Period9.png");
            this.imageList_Periods.Images.SetKeyName(10, "Period10.png");
            this.imageList_Periods.Images.SetKeyName(11, "Period11.png");
            this.imageList_Periods.Images.SetKeyName(12, "Period12.png");
            // 
            // imageList_Periods_Yellow
            // 
            this.imageList_Periods_Yellow.Images.AddStrip((System.Drawing.Image)resources.GetObject("imageList_Periods_Yellow.ImageStream"));
            this.imageList_Periods_Yellow.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList_Periods_Yellow.Images.SetKeyName(0, "Period0_Yellow.png");
            this.imageList_Periods_Yellow.Images.SetKeyName(1, "Period1_Yellow.png");
            this.imageList_Periods_Yellow.Images.SetKeyName(2, "Period2_Yellow.png");
            this.imageList_Periods_Yellow.Images.SetKeyName(3, "Period3_Yellow.png");
            this.imageList_Periods_Yellow.Images.SetKeyName(4, "Period4_Yellow.png");
            this.imageList_Periods_Yellow.Images.SetKeyName(5, "Period5_Yellow.png");
            this.imageList_Periods_Yellow.Images.SetKeyName(6, "Period6_Yellow.png");
            this.imageList_Periods_Yellow.Images.SetKeyName(7, "Period7_Yellow.png");
            this.imageList_Periods_Yellow.Images.SetKeyName(8, "Period8_Yellow.png");
            this.imageList_Periods_Yellow.Images.SetKeyName(9, "Period9_Yellow.png");
            this.imageList_Periods_Yellow.Images.SetKeyName(10, "Period10_Yellow.png");
            this.imageList_Periods_Yellow.Images.SetKeyName(11, "Period11_Yellow.png");
            this.imageList_Periods_Yellow.Images.SetKeyName(12, "Period12_Yellow.png");
            // 
            // imageList_Attachments
            // 
            this.imageList_Attachments.Images.AddStrip((System.Drawing.Image)resources.GetObject("imageList_Attachments.ImageStream"));
            this.imageList_Attachments.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList_Attachments.Images.SetKeyName(0, "Attachment_Empty.png");
            this.imageList_Attachments.Images.SetKeyName(1, "Attachment_Exists.png");
            // 
            // imageList_Notes
            // 
            this.imageList_Notes.Images.AddStrip((System.Drawing.Image)resources.GetObject("imageList_Notes.ImageStream"));
            this.imageList_Notes.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList_Notes.Images.SetKeyName(0, "Note_Empty.png");
            this.imageList_Notes.Images.SetKeyName(1, "Note_Exists.png");
            // 
            // imageList_PageOrientation
            // 
            this.imageList_PageOrientation.Images.AddStrip((System.Drawing.Image)resources.GetObject("imageList_PageOrientation.ImageStream"));
            this.imageList_PageOrientation.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList_PageOrientation.Images.SetKeyName(0, "Portrait.png");
            this.imageList_PageOrientation.Images.SetKeyName(1, "Landscape.png");
            // 
            // imageList_WorkOrderNotes
            // 
            this.imageList_WorkOrderNotes.Images.AddStrip((System.Drawing.Image)resources.GetObject("imageList_WorkOrderNotes.ImageStream"));
            this.imageList_WorkOrderNotes.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList_WorkOrderNotes.Images.SetKeyName(0, "WorkOrderNote_Empty.png");
            this.imageList_WorkOrderNotes.Images.SetKeyName(1, "WorkOrderNote_Exists.png");
            // 
            // imageList_AlertNotes
            // 
            this.imageList_AlertNotes.Images.AddStrip((System.Drawing.Image)resources.GetObject("imageList_AlertNotes.ImageStream"));
            this.imageList_AlertNotes.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList_AlertNotes.Images.SetKeyName(0, "AlertNote_Empty.png");
            this.imageList_AlertNotes.Images.SetKeyName(1, "AlertNote_Exist.png");
            // 
            // MBToolBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.MenuBar;
            this.Controls.Add(this.panelToolStripHolder);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "MBToolBar";
            this.Size = new System.Drawing.Size(761, 26);
            this.panelToolStripHolder.ResumeLayout(false);
            this.panelToolStripHolder.PerformLayout();
            this.toolStrip_FontControl.ResumeLayout(false);
            this.toolStrip_FontControl.PerformLayout();
            this.toolStrip_DataControl.ResumeLayout(false);
            this.toolStrip_DataControl.PerformLayout();
            this.toolStrip_CommandButtons.ResumeLayout(false);
            this.toolStrip_CommandButtons.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelToolStripHolder;
        /// <summary>
        /// Indexed by the imageIndex values chosen in AddCommandButton and
        /// AddCommandDropDownButton.
        /// </summary>
        private System.Windows.Forms.ImageList imageList_CommandButtons;
        /// <summary>
        /// Read by key; dataLookup, dataPreviousPage and dataNextPage are used by the navigation
        /// layout methods.
        /// </summary>
        private System.Windows.Forms.ImageList imageList_DataControl;
        /// <summary>
        /// Indexed directly by period number in SetPostingPeriodOnButton, for the default-period
        /// case.
        /// </summary>
        private System.Windows.Forms.ImageList imageList_Periods;
        /// <summary>
        /// Same indexing as imageList_Periods, used for any other period or year.
        /// </summary>
        private System.Windows.Forms.ImageList imageList_Periods_Yellow;
        /// <summary>
        /// Public, so callers can reach the strips directly. The methods here find the strips'
        /// items by Name.
        /// </summary>
        public System.Windows.Forms.ToolStrip toolStrip_DataControl;
        public System.Windows.Forms.ToolStrip toolStrip_CommandButtons;
        private System.Windows.Forms.ToolStripButton btnFirst;
        private System.Windows.Forms.ToolStripButton btnPrevious;
        private System.Windows.Forms.ToolStripTextBox txtRecordNumber;
        private System.Windows.Forms.ToolStripButton btnLookup;
        private System.Windows.Forms.ToolStripButton btnNext;
        private System.Windows.Forms.ToolStripButton btnLast;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripSeparator btnSaveSeparator;
        private System.Windows.Forms.ToolStripButton btnNew;
        private System.Windows.Forms.ToolStripButton btnRecall;
        private System.Windows.Forms.ToolStripButton btnFind;
        private System.Windows.Forms.ToolStripSeparator btnFindSeparator;
        private System.Windows.Forms.ToolStripButton btnCut;
        private System.Windows.Forms.ToolStripButton btnCopy;
        private System.Windows.Forms.ToolStripButton btnPaste;
        private System.Windows.Forms.ToolStripSeparator btnPasteSeparator;
        private System.Windows.Forms.ToolStripButton btnNotes;
        private System.Windows.Forms.ToolStripButton btnAttachments;
        private System.Windows.Forms.ToolStripSeparator btnNotesSeparator;
        private System.Windows.Forms.ToolStripButton btnPrint;
        /// <summary>
        /// Index 0 shows no attachments and 1 shows attachments present, chosen by
        /// SetAttachmentsImage.
        /// </summary>
        private System.Windows.Forms.ImageList imageList_Attachments;
        /// <summary>
        /// Index 0 empty, index 1 exists, chosen by SetNotesImage.
        /// </summary>
        private System.Windows.Forms.ImageList imageList_Notes;
        /// <summary>
        /// Public like the other two strips. It starts hidden and is shown by ShowFontControl.
        /// </summary>
        public System.Windows.Forms.ToolStrip toolStrip_FontControl;
        private System.Windows.Forms.ToolStripButton btnBold;
        private System.Windows.Forms.ToolStripButton btnItalic;
        private System.Windows.Forms.ToolStripButton btnUnderline;
        private System.Windows.Forms.ImageList imageList_PageOrientation;
        /// <summary>
        /// Index 0 empty, index 1 exists, chosen by SetWorkOrderNotesImage.
        /// </summary>
        private System.Windows.Forms.ImageList imageList_WorkOrderNotes;
        /// <summary>
        /// Index 0 empty, index 1 exists, chosen by SetAlertNotesImage.
        /// </summary>
        private System.Windows.Forms.ImageList imageList_AlertNotes;
        #endregion
    }
}
