/*
 * Runs a multi-page form and report layout editor around the formDesignPage1 canvas, which holds
 * the page objects. Menu items carry their action as a string in Tag, and toolbar buttons are
 * turned into the same strings by name, so both routes meet in PerformAction. PerformAction sends
 * each action to a dialog, a page operation or a draw-mode change. The form keeps the current
 * page, the page count and the file name itself, and copies the page number into the canvas
 * whenever it changes. The scroll bars move the canvas control inside the window instead of
 * scrolling its contents.
 */
namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ZalriRix.HelpViewer;
    using ZalriRix.MasterBuilder.IO;
    using ZalriRix.Messaging;
    using ZalriRix.MasterBuilder.Forms.Common;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.PathUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.MasterBuilder.Properties;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using static ZalriRix.MasterBuilder.CodePort.Controls.Canvas;
    using static ZalriRix.MasterBuilder.CodePort.Controls.FormDesignPage;
    using static ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar;
    using static ZalriRix.StringUtilities.MBString;

    #endregion

    /// <summary>
    /// FormDesigner
    /// </summary>
    public partial class FormDesigner : VbxForm
    {
        /// <summary>
        /// One-based number of the page being edited. Every path that changes it clamps it to the
        /// range 1 to _totalPages, then copies it into formDesignPage1.PageNumber.
        /// </summary>
        private int _displayPage = 1;
        /// <summary>
        /// Page count shown in lblPages. It is never lowered below 1, and it can be overwritten by
        /// the canvas when a file is loaded.
        /// </summary>
        private int _totalPages = 1;
        /// <summary>
        /// Name of the current design file, empty for a design that has never been saved.
        /// SaveFormDesign checks its prefix to preselect the folder kind, and PrintForm uses the
        /// part after the last backslash.
        /// </summary>
        private string _fileName = string.Empty;
        /// <summary>
        /// Combined height of the menu strip and toolbar, set in FormDesigner_Load. It is the
        /// canvas Top at scroll position 0 and is also added to the vertical scroll range.
        /// </summary>
        private int workAreaTop;

        /// <summary>
        /// The constructor
        /// </summary>
        public FormDesigner()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Raises the FormShown event
        /// </summary>
        /// <param name="sender">The form</param>
        /// <param name="e">The event arguments</param>
        private void FormDesigner_Shown(object sender, EventArgs e)
        {
            // Skips the runtime setup so the Visual Studio designer can host the form without
            // touching global state or files.
            if (this.DesignMode) { return; }

            // A caller can pass a file to open through GlobalConstants.DlgTxt before showing this
            // form.
            if (GlobalConstants.DlgTxt != null && GlobalConstants.DlgTxt.Length > 0)
            {
                _fileName = GlobalConstants.DlgTxt;
                // The value is cleared after reading, so the same file is not opened again the
                // next time the form is shown.
                GlobalConstants.DlgTxt = string.Empty;
                this.OpenFormDesign(_fileName);
            }

            // The horizontal bar starts where the hidden line-properties panel would sit and runs
            // to the right edge of the client area. UpdateStatusPanelAndToolBarState moves it
            // again when the panel appears.
            hScroll.Left = pnlLineProps.Left;
            hScroll.Width = this.ClientRectangle.Width - hScroll.Left;
            this.CalibrateScrollBars();

            // The designer leaves LineWidth at 0. This brings it in line with up_downWidth, whose
            // minimum and initial value are both 1.
            formDesignPage1.LineWidth = 1;
            formDesignPage1.Invalidate();
        }

        /// <summary>
        /// Raises the click event of a toolbar button
        /// </summary>
        /// <param name="sender">The toolbar button</param>
        /// <param name="e">The event arguments</param>
        private void OnCommandButtonClick(object sender, EventArgs e)
        {
            // The sender's Name, for example btnDrawLine, is mapped to the same action string the
            // matching menu item has in its Tag.
            this.PerformAction(ConvertToolButtonToAction(((ToolStripButton)sender).Name));
        }

        /// <summary>
        /// Raises the click event of a menu item
        /// </summary>
        /// <param name="sender">The menu tiem</param>
        /// <param name="e">The event arguments</param>
        private void OnMenuClick(object sender, EventArgs e)
        {
            var tsmi = (ToolStripMenuItem)sender;
            // Every menu item wired here must have a Tag. The Tag strings are compared
            // case-insensitively in PerformAction, so "Draw Line" and "draw line" act the same.
            PerformAction(tsmi.Tag.ToString());
            // Repaints after each menu action, because many of them change page objects or the
            // drawing mode without invalidating the canvas themselves.
            formDesignPage1.Invalidate();
        }

        /// <summary>
        /// Convert a toolbar button name to an action
        /// </summary>
        /// <param name="buttonName">The button name</param>
        private string ConvertToolButtonToAction(string buttonName)
        {
            // An unknown button name returns an empty string, and PerformAction ignores empty
            // input. Adding a toolbar button therefore needs an entry here as well as a case in
            // PerformAction or GetDrawMode.
            string toolButtonConvertedTo = string.Empty;
            if (buttonName == "btnNew") toolButtonConvertedTo = "new";
            else if (buttonName == "btnOpenFile") toolButtonConvertedTo = "open";
            else if (buttonName == "btnSave") toolButtonConvertedTo = "save";
            else if (buttonName == "btnFont") toolButtonConvertedTo = "font";
            else if (buttonName == "btnColor") toolButtonConvertedTo = "foreColor";
            else if (buttonName == "btnAlignLeft") toolButtonConvertedTo = "alignLeft";
            else if (buttonName == "btnAlignRight") toolButtonConvertedTo = "alignRight";
            else if (buttonName == "btnCalculate") toolButtonConvertedTo = "calcs";
            else if (buttonName == "btnSpellCheck") toolButtonConvertedTo = "spellcheck";
            else if (buttonName == "btnInsertField") toolButtonConvertedTo = "insert";
            else if (buttonName == "btnPointer") toolButtonConvertedTo = "Select Objects";
            else if (buttonName == "btnDrawText") toolButtonConvertedTo = "Add Text";
            else if (buttonName == "btnDrawLine") toolButtonConvertedTo = "Draw Line";
            else if (buttonName == "btnDrawBox") toolButtonConvertedTo = "Draw Box";
            else if (buttonName == "btnDrawDetail") toolButtonConvertedTo = "Detail Area";
            else if (buttonName == "btnInsertPicture") toolButtonConvertedTo = "Insert Picture";
            else if (buttonName == "btnPageSetup") toolButtonConvertedTo = "format";
            else if (buttonName == "btnPrintPreview") toolButtonConvertedTo = "Preview";
            else if (buttonName == "btnPrint") toolButtonConvertedTo = "Print";
            // btnInsertPicture gives "Insert Picture" and btnPrint gives "Print". These differ in
            // case from the menu Tags but reach the same lower-case switch cases.
            return toolButtonConvertedTo;
        }

        /// <summary>
        /// Performs an action
        /// </summary>
        /// <param name="action">The action to perform</param>
        private void PerformAction(string action)
        {
            // Guards against an empty action, which is what ConvertToolButtonToAction returns for
            // buttons it does not map.
            if (string.IsNullOrEmpty(action)) return;

            // Actions beginning with "align" first go through the canvas's SetAlignment. They also
            // reach the alignleft or alignright case below, so both steps run for one click.
            if (action.ToLower().StartsWith("align"))
            {
                formDesignPage1.SetAlignment(action);
            }

            // AssignText receives every action string before the switch runs. The color and font
            // cases call it again with an empty string once their dialogs close.
            formDesignPage1.AssignText(action);

            switch (action.ToLower())
            {
                case "save":
                    // An invalid design stops the save before the save dialog opens.
                    if (!formDesignPage1.FormDesignIsValid()) return;
                    this.SaveFormDesign();
                    break;
                case "open":
                    // IsOkToProceed may ask to save pending changes first and returns false if the
                    // user cancels. An empty name makes OpenFormDesign prompt for a file.
                    if (IsOkToProceed()) this.OpenFormDesign("");
                    break;
                case "new":
                    if (this.IsOkToProceed()) this.NewPage();
                    break;
                case "forecolor":
                case "backcolor":
                    // The original casing ("foreColor" or "backColor") is passed on, and
                    // SelectPageColor compares it case-insensitively.
                    this.SelectPageColor(action);
                    formDesignPage1.AssignText("");
                    break;
                case "font":
                    this.SelectFont();
                    formDesignPage1.AssignText("");
                    break;
                case "spellcheck":
                    formDesignPage1.DoSpellCheck();
                    break;
                case "format":
                    this.FormatPage();
                    break;
                case "preview":
                    // The preview receives both the current page and the page count, so it opens
                    // on the page being edited.
                    formDesignPage1.ShowPreview(_displayPage, _totalPages);
                    formDesignPage1.Invalidate();
                    break;
                case "print":
                    // Uses the overload with isPrinting set to true. As with open and new, a
                    // pending-changes prompt that is cancelled or leaves unsaved changes blocks
                    // the print.
                    if (IsOkToProceed(true)) this.PrintForm();
                    break;
                case "calcs":
                    this.ShowCalcFieldScreen();
                    // Marked changed even when the calculated fields dialog is closed without
                    // edits.
                    formDesignPage1.Changes = true;
                    break;
                case "insert":
                    // A field can only go into an active text box; otherwise the user is told to
                    // create one first.
                    if (formDesignPage1.IsTextboxActive())
                    {
                        formDesignPage1.InsertField();
                        formDesignPage1.Changes = true;
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("A text box needs to be created into which the imported field can be placed.");
                    }
                    break;
                case "alignright":
                    // Toggles the toolbar between the two align buttons, naming the one being
                    // chosen first and the other one in the array. The align-left case below does
                    // the reverse.
                    mbToolBar1.UpdateCommandActiveState("btnAlignRight", new string[] { "btnAlignLeft" });
                    formDesignPage1.SetTextAlign("right");
                    formDesignPage1.Changes = true;
                    break;
                case "alignleft":
                    mbToolBar1.UpdateCommandActiveState("btnAlignLeft", new string[] { "btnAlignRight" });
                    formDesignPage1.SetTextAlign("left");
                    formDesignPage1.Changes = true;
                    break;
                case "add page":
                    // Only the counter grows. No page content is created on the canvas here, and
                    // the display stays on the current page.
                    _totalPages += 1;
                    this.UpdateDataControl();
                    formDesignPage1.Changes = true;
                    break;
                case "remove page":
                    this.RemovePage();
                    formDesignPage1.Changes = true;
                    break;
                case "insert page":
                    this.InsertPage();
                    formDesignPage1.Changes = true;
                    break;
                case "copy page":
                    this.CopyPage();
                    formDesignPage1.Changes = true;
                    break;
                case "paste page":
                    this.PastePage();
                    formDesignPage1.Changes = true;
                    break;
                case "undo":
                    formDesignPage1.Undo();
                    break;
                case "insert picture":
                    formDesignPage1.ImportImage();
                    break;
                default:
                    // Reached by the drawing-mode actions: add text, detail area, draw box, draw
                    // line and select objects. Any other unmatched string also lands here, so it
                    // sets Text mode and is shown in lblMode.
                    formDesignPage1.DrawMode = this.GetDrawMode(action);
                    this.UpdateStatusPanelAndToolBarState(action);
                    break;
            }
        }

        /// <summary>
        /// Show page format dialog
        /// </summary>
        private void FormatPage()
        {
            // The dialog is filled from the canvas's current page settings, and its Page is copied
            // back after it closes.
            using (var pageFormat = new PageFormat())
            {
                pageFormat.PopulateSettings(formDesignPage1.FormPage);
                pageFormat.ShowDialog(this);
                // The Page is assigned back, and Changes is set, whatever button closed the
                // dialog.
                formDesignPage1.FormPage = pageFormat.Page;
            }

            formDesignPage1.Changes = true;
        }

        /// <summary>
        /// Maps action into form design draw mode
        /// </summary>
        private eDrawMode GetDrawMode(string action)
        {
            // Matching ignores case. Any action not listed falls back to Text mode, which is also
            // the canvas's design-time default.
            switch (action.ToLower())
            {
                case "add text":
                    return Canvas.eDrawMode.Text;

                case "detail area":
                    return Canvas.eDrawMode.Detail;

                case "draw box":
                    return Canvas.eDrawMode.Box;

                case "draw line":
                    return Canvas.eDrawMode.Line;

                case "select objects":
                    return Canvas.eDrawMode.Select;

                default:
                    return Canvas.eDrawMode.Text;
            }
        }

        /// <summary>
        /// Updates the status panel and toolbar states from an action
        /// </summary>
        /// <param name="action"></param>
        private void UpdateStatusPanelAndToolBarState(string action)
        {
            // Lights one toolbar drawing button and passes the other four drawing buttons in the
            // array, so one drawing tool appears active at a time.
            switch (action.ToLower())
            {
                case "select objects":
                    mbToolBar1.UpdateCommandActiveState("btnPointer", new string[] { "btnDrawText", "btnDrawLine", "btnDrawBox", "btnDrawDetail" });
                    this.pnlLineProps.Visible = false;
                    this.pnlRuleSpace.Visible = false;
                    break;

                case "add text":
                    mbToolBar1.UpdateCommandActiveState("btnDrawText", new string[] { "btnPointer", "btnDrawLine", "btnDrawBox", "btnDrawDetail" });
                    this.pnlLineProps.Visible = false;
                    this.pnlRuleSpace.Visible = false;
                    break;

                case "detail area":
                    mbToolBar1.UpdateCommandActiveState("btnDrawDetail", new string[] { "btnPointer", "btnDrawLine", "btnDrawBox", "btnDrawText" });
                    this.pnlLineProps.Visible = false;
                    this.pnlRuleSpace.Visible = false;
                    break;

                case "draw box":
                    mbToolBar1.UpdateCommandActiveState("btnDrawBox", new string[] { "btnPointer", "btnDrawLine", "btnDrawText", "btnDrawDetail" });
                    // Line width and style only apply to boxes and lines, so pnlLineProps is shown
                    // only in those two modes. pnlRuleSpace stays hidden in every mode set here.
                    this.pnlLineProps.Visible = true;
                    this.pnlRuleSpace.Visible = false;
                    break;

                case "draw line":
                    mbToolBar1.UpdateCommandActiveState("btnDrawLine", new string[] { "btnPointer", "btnDrawBox", "btnDrawText", "btnDrawDetail" });
                    this.pnlLineProps.Visible = true;
                    this.pnlRuleSpace.Visible = false;
                    break;
            }

            // The status label shows the raw action text, for example "Draw Box".
            this.lblMode.Text = action;

            // The horizontal scroll bar moves out of the way of the panel. With the designer
            // layout, pnlLineProps spans 330 to 544, so when the panel is visible the bar starts
            // at 544 and a client width of 846 leaves it 302 wide. When the panel is hidden it
            // starts at 330 and is 516 wide.
            if (pnlLineProps.Visible)
            {
                hScroll.Left = pnlLineProps.Right;
            }
            else
            {
                hScroll.Left = pnlLineProps.Left;
            }
            hScroll.Width = this.ClientRectangle.Width - hScroll.Left;
            // The bar widths have changed, so the scroll ranges are computed again.
            this.CalibrateScrollBars();
        }

        /// <summary>
        /// Pastes the current page
        /// </summary>
        private void PastePage()
        {
            // The canvas is given the current page number; the form's page count is not changed by
            // a paste.
            formDesignPage1.PastePage(this._displayPage);
        }

        /// <summary>
        /// Copies the current page
        /// </summary>
        private void CopyPage()
        {
            formDesignPage1.CopyPage(this._displayPage);
        }

        /// <summary>
        /// Inserts the current page
        /// </summary>
        private void InsertPage()
        {
            // The canvas inserts at the current page, and the form raises the page count.
            // _displayPage stays the same, so the display remains on the same page number.
            formDesignPage1.InsertPage(this._displayPage);

            this._totalPages += 1;
            this.UpdateDataControl();
        }

        /// <summary>
        /// Removes the current page
        /// </summary>
        private void RemovePage()
        {
            // Clears the objects of the current page before the counters move back.
            formDesignPage1.RemovePageObjects(_displayPage);

            // Both counters drop by one, with 1 as the floor. From page 2 of 3 the result is page
            // 1 of 2; from page 1 of 1 it stays page 1 of 1.
            _totalPages = Math.Max(1, _totalPages - 1);
            _displayPage = Math.Max(1, _displayPage - 1);
            formDesignPage1.PageNumber = _displayPage;
            this.UpdateDataControl();
        }

        /// <summary>
        /// Saves the form design
        /// </summary>
        private void SaveFormDesign()
        {
            using (var designSaver = new FormDesignSaver())
            {
                designSaver.FileName = _fileName;

                // Preselects the visibility option from the folder the current file lives in,
                // testing shared, user and company folders in that order; the first prefix that
                // matches wins. A new design with an empty name matches none, so no flag is set.
                if (_fileName.StartsWith(PathHelper.SharedReportFormsFolder))
                {
                    designSaver.IsPublic = true;
                }
                else if (_fileName.StartsWith(PathHelper.UserCustomReportFormsFolderSQL(GlobalConstants.CurUsr)))
                {
                    designSaver.IsPrivate = true;
                }
                else if (_fileName.StartsWith(PathHelper.CompanyReportFormsFolder))
                {
                    designSaver.IsCompany = true;
                }

                designSaver.ShowDialog(this);

                // An empty FileName after the dialog is taken as a cancel. The return leaves the
                // method before the file is written and before ReportPrinting is told about it.
                if (string.IsNullOrEmpty(designSaver.FileName)) return;

                _fileName = designSaver.FileName;
                // The title shows the name as returned by the dialog, while OpenFormDesign passes
                // the name through ParseFileName first.
                this.Text = "13-5  Form/Report Page Design " + _fileName;
                // The folder is rebuilt from the dialog's final flags, not from where the file was
                // loaded, so the user can move a design between folders by saving it.
                var fullPath = GenerateFullPath(_fileName, designSaver.IsPrivate, designSaver.IsCompany);
                formDesignPage1.SaveFormDesign(fullPath);

            }

            // If a ReportPrinting window is open, the saved file is added to it.
            var reportPrinting = (ReportPrinting)FormManager.ReportPrinting_Ref();
            if (reportPrinting != null)
            {
                reportPrinting.AddFormDesignFile(_fileName);
            }
        }

        private string GenerateFullPath(string file, bool isPrivate, bool isCompany)
        {
            // Private takes precedence over company, and shared is the fallback when neither flag
            // is set. For example, isPrivate false and isCompany true gives
            // CompanyReportFormsFolder followed by file.
            return isPrivate ? PathHelper.UserCustomReportFormsFolderSQL(GlobalConstants.CurUsr) + file
                             : isCompany ? PathHelper.CompanyReportFormsFolder + file
                                         : PathHelper.SharedReportFormsFolder + file;
        }

        /// <summary>
        /// Prints the form
        /// </summary>
        private void PrintForm()
        {
            // Keeps only the part after the last backslash. If there is no backslash, LastIndexOf
            // returns -1, the start index becomes 0, and the whole name is used.
            GlobalValues.FormDesignFile = _fileName.Substring(_fileName.LastIndexOf("\\") + 1);
            // These three globals and FormDesignFile are set before ReportPrinting is shown
            // through FormManager.
            GlobalConstants.RptMn1 = 13;
            GlobalConstants.RptMn2 = 5;
            GlobalConstants.RptMn3 = 0;
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1);
        }

        /// <summary>
        /// Opens a form design
        /// </summary>
        /// <param name="openFile">The file name. Use an empty string to prompt the user for a file.</param>
        private void OpenFormDesign(string openFile)
        {
            if (string.IsNullOrEmpty(openFile))
            {
                // FileIO prompts for the file. An empty result is treated as a cancel and ends the
                // method.
                openFile = FileIO.GetFormDesignFileName();
            }

            if (openFile == string.Empty)
            {
                return;
            }

            // Both arguments are passed by ref. The loader can change the file name and sets the
            // page count from the file.
            if (formDesignPage1.LoadFormDesignFile(ref openFile, ref _totalPages))
            {
                _fileName = openFile;
                // A successful load always resets the view to page 1 and clears Changes, so the
                // loaded design counts as unmodified.
                _displayPage = 1;
                formDesignPage1.PageNumber = _displayPage;
                this.Text = "13-5  Form/Report Page Design " + ParseFileName(_fileName);
                UpdateDataControl();
                formDesignPage1.Changes = false;
            }
            else
            {
                // The load failed. A message is shown only if a file name is still set after the
                // loader ran.
                if (openFile.Length > 0)
                {
                    MBMessageBox.mbMsgBox(openFile + " report format not readable.");
                }
            }
        }

        private string GetExtension(string fileName)
        {
            // Returns the text after the last dot. For "a.frm" that is "frm"; a name with no dot
            // is returned whole, because LastIndexOf gives -1.
            return fileName.Substring(fileName.LastIndexOf(".") + 1);
        }

        /// <summary>
        /// Updates the data control
        /// </summary>
        private void UpdateDataControl()
        {
            // Gives text such as "Page 2 of 5". Every method that changes _displayPage or
            // _totalPages calls this afterwards.
            lblPages.Text = "Page " + _displayPage.ToString() + " of " + _totalPages.ToString();
        }

        /// <summary>
        /// Starts a new form design
        /// </summary>
        private void NewPage()
        {
            // The canvas is cleared first, then the form's file name, counters and title are reset
            // to match. Changes is cleared last, because the steps before it may change canvas
            // state.
            formDesignPage1.NewPage();
            _fileName = string.Empty;
            _displayPage = 1;
            _totalPages = 1;
            this.Text = "13-5  Form/Report Page Design";
            this.UpdateDataControl();

            formDesignPage1.Changes = false;
        }

        /// <summary>
        /// Shows the font dialog
        /// </summary>
        private void SelectFont()
        {
            // The dialog starts from the canvas font. On any result other than Cancel, the font
            // becomes the canvas default and is applied to the selected objects.
            using (var fontDialog = new FontDialog())
            {
                // Initialize the font dialog
                fontDialog.Font = formDesignPage1.Font;

                // Show the font dialog and set the text box's font
                if (fontDialog.ShowDialog() != DialogResult.Cancel)
                {
                    formDesignPage1.Font = fontDialog.Font;

                    formDesignPage1.SetFontOnSelectedObjects();
                }
            }
        }

        /// <summary>
        /// Shows the color selection dialog
        /// </summary>
        /// <param name="getWhichColor">The which color to select</param>
        private void SelectPageColor(string getWhichColor)
        {
            using (var colorDlg = new ColorPickerDialog())
            {
                // Only "forecolor", in any case, selects the foreground; any other value edits the
                // page background.
                if (getWhichColor.ToLower() == "forecolor")
                {
                    colorDlg.SelectedColor = formDesignPage1.PageForeColor;
                }
                else
                {
                    colorDlg.SelectedColor = formDesignPage1.PageBackColor;
                }

                colorDlg.ShowDialog(this);

                if (colorDlg.DialogResult == DialogResult.OK)
                {
                    if (getWhichColor.ToLower() == "forecolor")
                    {
                        formDesignPage1.PageForeColor = colorDlg.SelectedColor;
                        // The clicked color swatch in the bottom panel is recolored to match, so
                        // it always shows the current page color.
                        this.lblForeColor.BackColor = colorDlg.SelectedColor;
                    }
                    else
                    {
                        formDesignPage1.PageBackColor = colorDlg.SelectedColor;
                        this.lblBackColor.BackColor = colorDlg.SelectedColor;
                    }

                    // The new colors are also pushed onto any selected objects. This only happens
                    // after OK.
                    formDesignPage1.SetColorOnSelectedObjects();
                }
            }

            // Processes pending window messages so the area under the closed dialog is repainted
            // before the canvas is invalidated.
            System.Windows.Forms.Application.DoEvents();
            formDesignPage1.Invalidate();
        }

        /// <summary>
        /// Raises the SelectionChanged event of the line style combo box
        /// </summary>
        /// <param name="sender">The line style combo box</param>
        /// <param name="e">The event arguments</param>
        private void cmbLineStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cbox = (ComboBox)sender;

            // Passes the visible text, one of Solid, Dash, Dot or Dot-Dash, straight to the
            // canvas.
            formDesignPage1.LineDrawStyle = cbox.Text;
        }

        /// <summary>
        /// Raises the click event of the data control buttons
        /// </summary>
        /// <param name="sender">The button that was clicked</param>
        /// <param name="e">The event arguments</param>
        private void OnDataControlClick(object sender, EventArgs e)
        {
            var button = (Button)sender;
            // The four buttons are told apart by their Tag strings, which are set in the designer.
            switch (button.Tag.ToString())
            {
                case "|<":
                    _displayPage = 1;
                    break;
                case "<":
                    _displayPage -= 1;
                    break;
                case ">":
                    _displayPage += 1;
                    break;
                case ">|":
                    _displayPage = _totalPages;
                    break;
            }

            // Stepping past either end is clamped afterwards. Pressing "<" on page 1 of 3 gives 0,
            // which becomes 1; ">" on page 3 of 3 gives 4, which becomes 3.
            if (_displayPage < 1)
            {
                _displayPage = 1;
            }
            else if (_displayPage > _totalPages)
            {
                _displayPage = _totalPages;
            }

            formDesignPage1.PageNumber = _displayPage;
            formDesignPage1.Invalidate();
            this.UpdateDataControl();
        }

        /// <summary>
        /// Shows the calculated fields screen
        /// </summary>
        private void ShowCalcFieldScreen()
        {
            pnlLineProps.Visible = false;

            // These globals are set before the calculated fields dialog opens, and RptClcHlp is
            // set back to 0 after it closes.
            GlobalConstants.DlgOpt = 135;
            GlobalConstants.DlgEdt = -1;
            GlobalConstants.UsedCalcFieldList = formDesignPage1.UsedCalcFields();
            GlobalConstants.RptClcHlp = -1;

            // A snapshot of the calculated fields as a string, taken before the dialog, so the
            // result can be compared to see whether anything changed.
            string origCalc = formDesignPage1.CreateCalcString();

            using (var calcFields = new CalculatedFields())
            {
                calcFields.calcFields = formDesignPage1.GetCalcFields();
                calcFields.ShowDialog(this);
                GlobalConstants.RptClcHlp = 0;
                // The dialog's list is written back whether or not the user changed it. Only a
                // change in the calc string triggers UpdateCalcs.
                formDesignPage1.SetCalcFields(calcFields.calcFields);
                string newCalc = formDesignPage1.CreateCalcString();

                if (origCalc != newCalc)
                {
                    // Calculated field has been modyfied, need to update objects using it
                    formDesignPage1.UpdateCalcs();
                }
            }

            GlobalConstants.RptClcHlp = 0;
        }

        /// <summary>
        /// Handles the FormClosing event of the Form1 control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="FormClosingEventArgs"/> instance containing the event data.</param>
        private void FormDesigner_FormClosing(object sender, FormClosingEventArgs eventArgs)
        {
            // Only closes started by the user, Task Manager or Windows shutdown get the save
            // prompt. Other close reasons skip it.
            switch (eventArgs.CloseReason)
            {
                case CloseReason.TaskManagerClosing:
                case CloseReason.UserClosing:
                case CloseReason.WindowsShutDown:
                    switch (FormManager.Frm_Ext_Msg(formDesignPage1.Changes))
                    {
                        case DialogResult.Cancel:
                            eventArgs.Cancel = true;
                            break;

                        case DialogResult.Yes:
                            // SaveActiveText runs before the validity check so that text still
                            // being typed becomes part of the design.
                            formDesignPage1.SaveActiveText();

                            if (formDesignPage1.FormDesignIsValid())
                            {
                                this.SaveFormDesign();
                            }

                            // If Changes is still set, the save did not happen (invalid design or
                            // save dialog cancelled), so the window stays open.
                            if (formDesignPage1.Changes)
                            {
                                eventArgs.Cancel = true;
                                return;
                            }
                            break;
                    }
                    break;
            }

            // Ensure that calculated fields screen is closed up whenever this form is
            if (CalculatedFields.HasInstance())
            {
                // The static instance is set to null after closing so that a later HasInstance
                // call returns false. Any path that does not return above reaches this, including
                // the Cancel choice.
                CalculatedFields.DefInstance.Close();
                CalculatedFields.DefInstance = null;
            }
        }

        /// <summary>
        /// Raises the click event of the exit menu item
        /// </summary>
        /// <param name="sender">The exit menu item</param>
        /// <param name="e">The event arguments</param>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the same prompt logic as IsOkToProceed, but without SaveActiveText. The window
            // closes only after No, or after a Yes that leaves no unsaved changes.
            switch (FormManager.Frm_Ext_Msg(formDesignPage1.Changes))
            {
                case DialogResult.Cancel:
                    return;
                case DialogResult.Yes:
                    if (formDesignPage1.FormDesignIsValid())
                    {
                        this.SaveFormDesign();
                    }
                    if (formDesignPage1.Changes)
                    {
                        return;
                    }
                    break;
            }

            this.Close();
        }

        /// <summary>
        /// Raises the MenuDeactivate event of the main menu strip
        /// </summary>
        /// <param name="sender">The main menu strip</param>
        /// <param name="e">The event arguments</param>
        private void menuStrip1_MenuDeactivate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raises the click event of a color label
        /// </summary>
        /// <param name="sender">The color label</param>
        /// <param name="e">The event arguments</param>
        private void OnColorLabelClick(object sender, EventArgs e)
        {
            var colorLabel = (Label)sender;

            // Each label's Tag ("foreColor" or "backColor") says which page color to change.
            this.SelectPageColor(colorLabel.Tag.ToString());
        }

        /// <summary>
        /// Handles the FormLoad event
        /// </summary>
        /// <param name="sender">The form</param>
        /// <param name="e">The event arguments</param>
        private void FormDesigner_Load(object sender, EventArgs e)
        {
            // Sent to the back so the docked menu, toolbar, bottom panel and vertical scroll bar
            // draw over the part of the canvas they cover.
            this.formDesignPage1.SendToBack();

            // Must be measured after layout has sized the menu and toolbar. With the designer
            // sizes it is 24 + 27 = 51.
            workAreaTop = this.menuStrip1.Height + this.mbToolBar1.Height;
            ConfigureToolBar();
            FormManager.Frm_Frm_Lod_Lite(this, false, false);

            // Resets the canvas font at load, which is the starting font for SelectFont.
            formDesignPage1.Font = new Font("Arial", 9);

            hScroll.Width = vScroll.Left - hScroll.Left;

            FormManager.Frm_Set_MinimumFormSize(this);
        }

        /// <summary>
        /// Configure the toolbar
        /// </summary>
        private void ConfigureToolBar()
        {
            // Remove all command buttons
            mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnSave", "btnSaveSeparator", "btnPrint" });

            // Add command buttons
            mbToolBar1.AddCommandButton(CommandButton.New, "btnSave", InsertRelation.InsertBefore, false);
            // New and OpenFile are placed before btnSave. Everything else goes before btnPrint, so
            // the buttons appear left to right in the order of these calls.
            mbToolBar1.AddCommandButton(CommandButton.OpenFile, "btnSave", InsertRelation.InsertBefore, false);

            mbToolBar1.AddCommandButton(CommandButton.Font, "btnPrint", InsertRelation.InsertBefore, false);
            mbToolBar1.AddCommandButton(CommandButton.Color, "btnPrint", InsertRelation.InsertBefore, false);
            mbToolBar1.AddCommandButton(CommandButton.SpellCheck, "btnPrint", InsertRelation.InsertBefore, true);

            mbToolBar1.AddCommandButton(CommandButton.AlignLeft, "btnPrint", InsertRelation.InsertBefore, false);
            mbToolBar1.AddCommandButton(CommandButton.AlightRight, "btnPrint", InsertRelation.InsertBefore, true);

            mbToolBar1.AddCommandButton(CommandButton.Calculate, "btnPrint", InsertRelation.InsertBefore, true);
            mbToolBar1.AddCommandButton(CommandButton.InsertField, "btnPrint", InsertRelation.InsertBefore, false);
            mbToolBar1.AddCommandButton(CommandButton.InsertPicture, "btnPrint", InsertRelation.InsertBefore, true);

            mbToolBar1.AddCommandButton(CommandButton.Pointer, "btnPrint", InsertRelation.InsertBefore, false);
            mbToolBar1.AddCommandButton(CommandButton.DrawText, "btnPrint", InsertRelation.InsertBefore, false);
            mbToolBar1.AddCommandButton(CommandButton.DrawLine, "btnPrint", InsertRelation.InsertBefore, false);
            mbToolBar1.AddCommandButton(CommandButton.DrawBox, "btnPrint", InsertRelation.InsertBefore, false);
            mbToolBar1.AddCommandButton(CommandButton.DrawDetail, "btnPrint", InsertRelation.InsertBefore, true);

            mbToolBar1.AddCommandButton(CommandButton.PageSetup, "btnPrint", InsertRelation.InsertBefore, true);
            mbToolBar1.AddCommandButton(CommandButton.PrintPreview, "btnPrint", InsertRelation.InsertBefore, false);

            // Set tool tips
            mbToolBar1.SetCommandButtonToolTip("btnNew", "Create a new report form");
            // Only some buttons get tool tips here.
            mbToolBar1.SetCommandButtonToolTip("btnOpenFile", "Open an existing report form");
            mbToolBar1.SetCommandButtonToolTip("btnSave", "Save the current report form");
            mbToolBar1.SetCommandButtonToolTip("btnCalculate", "Define calculated fields");
            mbToolBar1.SetCommandButtonToolTip("btnPointer", "Select multiple objects by drawing around them");
            mbToolBar1.SetCommandButtonToolTip("btnPrintPreview", "Preview the current report form");
            mbToolBar1.SetCommandButtonToolTip("btnPrint", "Print the current report form");


            // Allow align buttons
            mbToolBar1.UpdateCommandActiveState("btnAlignLeft", new string[] { "btnAlignRight" });
            // The toolbar starts with left alignment and text drawing active, matching the canvas
            // DrawMode of Text and lblMode's "Add Text".
            mbToolBar1.UpdateCommandActiveState("btnDrawText", new string[] { "btnPointer", "btnDrawLine", "btnDrawBox", "btnDrawDetail" });

            // Add click events


            foreach (var item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                // Every ToolStripButton is wired, including the kept Save and Print buttons. This
                // loop must run after all AddCommandButton calls, or buttons added later would not
                // respond to clicks.
                if (item is ToolStripButton)
                {
                    ((ToolStripButton)item).Click += OnCommandButtonClick;
                }
            }
        }

        /// <summary>
        /// Handles resizing of this form
        /// </summary>
        private void FormDesigner_Resize(object sender, EventArgs e)
        {
            // The client size has changed, so the scroll ranges are recomputed.
            this.CalibrateScrollBars();
            formDesignPage1.Invalidate();
        }

        /// <summary>
        /// Is it OK to proceed?
        /// </summary>
        /// <returns>True if it's OK, otherwise false.</returns>
        private bool IsOkToProceed()
        {
            // The same as asking with isPrinting false.
            return IsOkToProceed(false);
        }

        /// <summary>
        /// Is it OK to proceed?
        /// </summary>
        /// <returns>True if it's OK, otherwise false.</returns>
        private bool IsOkToProceed(bool isPrinting)
        {
            // Cancel blocks the action. Yes saves first if the design is valid. After No, or a
            // Yes whose save cleared Changes, the action goes ahead.
            switch (FormManager.Frm_Ext_Msg(formDesignPage1.Changes))
            {
                case DialogResult.Cancel:
                    return false;
                case DialogResult.Yes:
                    if (formDesignPage1.FormDesignIsValid())
                    {
                        this.SaveFormDesign();
                    }

                    if (formDesignPage1.Changes)
                    {
                        return false;
                    }

                    break;
            }

            return true;
        }

        /// <summary>
        /// Raises the AboutThsWindow menu item's click event
        /// </summary>
        /// <param name="sender">The menu item</param>
        /// <param name="e">The event arguments</param>
        private void aboutThisWondowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                // Opens help at HelpContextID, which the designer sets for this form.
                helpManager.ShowHelp(this.HelpContextID);
            }
        }

        /// <summary>
        /// Calibrates the scroll bars
        /// </summary>
        private void CalibrateScrollBars()
        {
            // The difference between the window's outer bounds and its client area is the frame
            // size. It is added to both ranges below.
            int borderOffset = this.DesktopBounds.Width - this.ClientRectangle.Width;
            int borderOffsetHeight = this.DesktopBounds.Height - this.ClientRectangle.Height;

            // Horizontal overflow is the page width plus the vertical bar and frame, minus the
            // client width. For example, page 816, client 846, bar 23 and frame 16 give 9.
            int innerCanvasDiff =
                (int)this.formDesignPage1.FormPage.Width - this.ClientRectangle.Width +
                vScroll.Width +
                borderOffset;

            // Vertical overflow uses the canvas control height plus workAreaTop and the frame,
            // minus the client height. For example, 1056 − 537 + 51 + 39 = 609.
            int outerCanvasDiff =
                this.formDesignPage1.Height - this.ClientRectangle.Height +
                workAreaTop +
                borderOffsetHeight;

            // Clamped to 0 so a window larger than the page gets an empty range instead of a
            // negative Maximum.
            vScroll.Maximum = Math.Max(0, outerCanvasDiff);
            hScroll.Maximum = Math.Max(0, innerCanvasDiff);
        }

        /// <summary>
        /// Raises the ValueChanged event of the vertical scroll bar
        /// </summary>
        /// <param name="sender">The vertical scroll bar</param>
        /// <param name="e">The event arguments</param>
        private void vScroll_ValueChanged(object sender, EventArgs e)
        {
            // The canvas moves up by the scroll value from its rest position under the toolbar;
            // value 100 with workAreaTop 51 gives Top −49. The canvas also gets the raw value
            // through VScrollValue.
            formDesignPage1.Top = vScroll.Value * -1 + workAreaTop;
            formDesignPage1.VScrollValue = vScroll.Value;
            this.formDesignPage1.Invalidate();
        }

        /// <summary>
        /// Raises the ValueChanged event of the horizontal scroll bar
        /// </summary>
        /// <param name="sender">The horizontal scroll bar</param>
        /// <param name="e">The event arguments</param>
        private void hScroll_ValueChanged(object sender, EventArgs e)
        {
            // There is no fixed offset horizontally, so value 9 puts the canvas at Left −9.
            formDesignPage1.Left = hScroll.Value * -1;
            formDesignPage1.HScrollValue = hScroll.Value;
            this.formDesignPage1.Invalidate();
        }

        /// <summary>
        /// Handles the MouseWheel event of formDesignPage1
        /// </summary>
        /// <param name="sender">formDesignPage1</param>
        /// <param name="e">The event arguments</param>
        private void formDesignPage1_MouseWheeled(object sender, MouseEventArgs e)
        {
            // A positive Delta scrolls up by LargeChange. It is clamped at 0, so from value 5 with
            // LargeChange 10 the result is 0.
            if (e.Delta > 0)
            {
                if (vScroll.Value >= vScroll.LargeChange)
                {
                    vScroll.Value -= vScroll.LargeChange;
                }
                else
                {
                    vScroll.Value = 0;
                }
            }
            else if (vScroll.Value <= vScroll.Maximum - vScroll.LargeChange)
            {
                // Otherwise the bar scrolls down by LargeChange. It stops at Maximum when less
                // than one step remains.
                vScroll.Value += vScroll.LargeChange;
            }
            else
            {
                vScroll.Value = vScroll.Maximum;
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the FormDesigner control
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data</param>
        private void FormDesigner_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape acts like File > Exit, including the unsaved-changes prompt.
                this.exitToolStripMenuItem_Click(exitToolStripMenuItem, e);
            }
            else
            {
                // All other keys go to the canvas, and its result decides whether the key counts
                // as handled.
                e.Handled = formDesignPage1.ProcessKeyDown(sender, e);
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the up_downWidth control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void up_downWidth_ValueChanged(object sender, EventArgs e)
        {
            // The spin box's minimum of 1 keeps the canvas LineWidth at 1 or more once the user
            // changes it.
            formDesignPage1.LineWidth = (int)this.up_downWidth.Value;
        }

        /// <summary>
        /// Handles the ValueChanged event of the up_downRuleSpace control.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void up_downRuleSpace_ValueChanged(object sender, EventArgs e)
        {
            // Values run from 0 to 990 in steps of 30, as set in the designer.
            formDesignPage1.RuleSpace = (int)this.up_downRuleSpace.Value;
        }
    }
}
