namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    partial class Frm7_4 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat StringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat StringFormat2 = new System.Drawing.StringFormat();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            _Btn_View_1 = new System.Windows.Forms.Button();
            _Btn_Gtx_1 = new System.Windows.Forms.Button();
            _Btn_Grd_13 = new System.Windows.Forms.Button();
            _Btn_Grd_12 = new System.Windows.Forms.Button();
            _Btn_Grd_14 = new System.Windows.Forms.Button();
            chkShowCompanies = new System.Windows.Forms.CheckBox();
            btnCancel = new System.Windows.Forms.Button();
            MainMenu1 = new System.Windows.Forms.MenuStrip();
            Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            progressBar1 = new System.Windows.Forms.ProgressBar();
            StatusBar1 = new System.Windows.Forms.StatusStrip();
            StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            List1 = new System.Windows.Forms.CheckedListBox();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            Frame_GridBtn = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            label3 = new System.Windows.Forms.Label();
            lblOutlookInstruction = new System.Windows.Forms.Label();
            mbToolBar1 = new MasterBuilder.CodePort.Controls.MBToolBar();
            MainMenu1.SuspendLayout();
            Frame_Total.SuspendLayout();
            StatusBar1.SuspendLayout();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.splitContainer1).BeginInit();
            splitContainer1.SuspendLayout();
            Frame_GridBtn.SuspendLayout();
            SuspendLayout();
            // 
            // _Btn_View_1
            // 
            _Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_1.Location = new System.Drawing.Point(5, 3);
            _Btn_View_1.Name = "_Btn_View_1";
            _Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_View_1.Size = new System.Drawing.Size(90, 25);
            _Btn_View_1.TabIndex = 15;
            _Btn_View_1.TabStop = false;
            _Btn_View_1.Text = "Drill Down";
            ToolTip1.SetToolTip(_Btn_View_1, "Displays the selected record");
            _Btn_View_1.UseVisualStyleBackColor = true;
            _Btn_View_1.Click += new System.EventHandler(Btn_View_Click);
            // 
            // _Btn_Gtx_1
            // 
            _Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            _Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            _Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Gtx_1.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            _Btn_Gtx_1.Location = new System.Drawing.Point(285, 27);
            _Btn_Gtx_1.Name = "_Btn_Gtx_1";
            _Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            _Btn_Gtx_1.TabIndex = 16;
            _Btn_Gtx_1.TabStop = false;
            ToolTip1.SetToolTip(_Btn_Gtx_1, "Display lookup window");
            _Btn_Gtx_1.UseVisualStyleBackColor = false;
            _Btn_Gtx_1.Click += new System.EventHandler(Btn_Gtx_Click);
            // 
            // _Btn_Grd_13
            // 
            _Btn_Grd_13.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Grd_13.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Grd_13.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Grd_13.Location = new System.Drawing.Point(168, 29);
            _Btn_Grd_13.Name = "_Btn_Grd_13";
            _Btn_Grd_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Grd_13.Size = new System.Drawing.Size(80, 25);
            _Btn_Grd_13.TabIndex = 32;
            _Btn_Grd_13.TabStop = false;
            _Btn_Grd_13.Text = "Clear";
            ToolTip1.SetToolTip(_Btn_Grd_13, "Clear Add to Outlook or remove already linked contact");
            _Btn_Grd_13.UseVisualStyleBackColor = true;
            _Btn_Grd_13.Click += new System.EventHandler(Btn_Grd_Click);
            // 
            // _Btn_Grd_12
            // 
            _Btn_Grd_12.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Grd_12.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Grd_12.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Grd_12.Location = new System.Drawing.Point(0, 29);
            _Btn_Grd_12.Name = "_Btn_Grd_12";
            _Btn_Grd_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Grd_12.Size = new System.Drawing.Size(80, 25);
            _Btn_Grd_12.TabIndex = 12;
            _Btn_Grd_12.TabStop = false;
            _Btn_Grd_12.Text = "Add";
            ToolTip1.SetToolTip(_Btn_Grd_12, "Set Link with Outlook to Add");
            _Btn_Grd_12.UseVisualStyleBackColor = true;
            _Btn_Grd_12.Click += new System.EventHandler(Btn_Grd_Click);
            // 
            // _Btn_Grd_14
            // 
            _Btn_Grd_14.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Grd_14.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Grd_14.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Grd_14.Location = new System.Drawing.Point(84, 29);
            _Btn_Grd_14.Name = "_Btn_Grd_14";
            _Btn_Grd_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Grd_14.Size = new System.Drawing.Size(80, 25);
            _Btn_Grd_14.TabIndex = 34;
            _Btn_Grd_14.TabStop = false;
            _Btn_Grd_14.Text = "Remove";
            ToolTip1.SetToolTip(_Btn_Grd_14, "Set Link with Outlook to Remove for contacts already in Outlook");
            _Btn_Grd_14.UseVisualStyleBackColor = true;
            _Btn_Grd_14.Click += new System.EventHandler(Btn_Grd_Click);
            // 
            // chkShowCompanies
            // 
            chkShowCompanies.AutoSize = true;
            chkShowCompanies.ForeColor = System.Drawing.SystemColors.WindowText;
            chkShowCompanies.Location = new System.Drawing.Point(13, 95);
            chkShowCompanies.Name = "chkShowCompanies";
            chkShowCompanies.Size = new System.Drawing.Size(254, 19);
            chkShowCompanies.TabIndex = 62;
            chkShowCompanies.Text = "Manage contacts from multiple companies";
            ToolTip1.SetToolTip(chkShowCompanies, "Show company list to manage contacts from multiple companies");
            chkShowCompanies.UseVisualStyleBackColor = true;
            chkShowCompanies.CheckedChanged += new System.EventHandler(chkShowCompanies_CheckedChanged);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            btnCancel.BackColor = System.Drawing.SystemColors.Control;
            btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            btnCancel.Location = new System.Drawing.Point(548, 3);
            btnCancel.Name = "btnCancel";
            btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            btnCancel.Size = new System.Drawing.Size(80, 25);
            btnCancel.TabIndex = 65;
            btnCancel.TabStop = false;
            btnCancel.Text = "Cancel";
            ToolTip1.SetToolTip(btnCancel, "Cancel the sync process");
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Visible = false;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_File, Mnu_Edit, Mnu_Help, Mnu_PopUp });
            MainMenu1.Location = new System.Drawing.Point(0, 0);
            MainMenu1.Name = "MainMenu1";
            MainMenu1.Size = new System.Drawing.Size(884, 24);
            MainMenu1.TabIndex = 18;
            // 
            // Mnu_File
            // 
            Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Save, Mnu_Print, toolStripSeparator1, Mnu_Exit });
            Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_File.Name = "Mnu_File";
            Mnu_File.Size = new System.Drawing.Size(37, 20);
            Mnu_File.Text = "&File";
            // 
            // Mnu_Save
            // 
            Mnu_Save.Name = "Mnu_Save";
            Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
            Mnu_Save.Size = new System.Drawing.Size(140, 22);
            Mnu_Save.Text = "&Save";
            Mnu_Save.Click += new System.EventHandler(Mnu_Save_Click);
            // 
            // Mnu_Print
            // 
            Mnu_Print.Name = "Mnu_Print";
            Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            Mnu_Print.Size = new System.Drawing.Size(140, 22);
            Mnu_Print.Text = "&Print";
            Mnu_Print.Click += new System.EventHandler(Mnu_Print_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(137, 6);
            // 
            // Mnu_Exit
            // 
            Mnu_Exit.Name = "Mnu_Exit";
            Mnu_Exit.Size = new System.Drawing.Size(140, 22);
            Mnu_Exit.Text = "E&xit";
            Mnu_Exit.Click += new System.EventHandler(Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Undo });
            Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Edit.Name = "Mnu_Edit";
            Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Undo
            // 
            Mnu_Undo.Name = "Mnu_Undo";
            Mnu_Undo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
            Mnu_Undo.Size = new System.Drawing.Size(185, 22);
            Mnu_Undo.Text = "&Undo Typing ";
            Mnu_Undo.Click += new System.EventHandler(Mnu_Undo_Click);
            // 
            // Mnu_Help
            // 
            Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Context });
            Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Help.Name = "Mnu_Help";
            Mnu_Help.Size = new System.Drawing.Size(44, 20);
            Mnu_Help.Text = "&Help";
            // 
            // Mnu_Context
            // 
            Mnu_Context.Name = "Mnu_Context";
            Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            Mnu_Context.Size = new System.Drawing.Size(195, 22);
            Mnu_Context.Text = "&About this Window";
            Mnu_Context.Click += new System.EventHandler(Mnu_Context_Click);
            // 
            // Mnu_PopUp
            // 
            Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
            Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_Pop_0 });
            Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_PopUp.Name = "Mnu_PopUp";
            Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
            Mnu_PopUp.Text = "Mnu_PopUp";
            Mnu_PopUp.Visible = false;
            // 
            // _Mnu_Pop_0
            // 
            _Mnu_Pop_0.Name = "_Mnu_Pop_0";
            _Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
            _Mnu_Pop_0.Text = "Display Lookup Window";
            _Mnu_Pop_0.Click += new System.EventHandler(Mnu_Pop_Click);
            // 
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = System.Drawing.SystemColors.Window;
            this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text2.DataChanged = true;
            this.Text2.DataField = "";
            this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = false;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new System.Drawing.Point(74, 45);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(183, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 17;
            this.Text2.Text = "Text2";
            this.Text2.UnderlineColor = System.Drawing.Color.Red;
            this.Text2.Visible = false; 
            this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
            this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
            this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
            this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
            this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = true;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
            this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; 
            this.Grid1.Calendar = false;
            this.Grid1.CellAlignment = 1;
            this.Grid1.CellBackColor = System.Drawing.Color.White;
            this.Grid1.CellFontBold = false;
            this.Grid1.CellFontItalic = false;
            this.Grid1.CellFontName = "Segoe UI";
            this.Grid1.CellFontSize = 9F;
            this.Grid1.CellFontStrikeThrough = false;
            this.Grid1.CellFontUnderline = false;
            this.Grid1.CellFontWidth = 9F;
            this.Grid1.CellForeColor = System.Drawing.Color.Black;
            this.Grid1.CellHeaderPicture = null;
            this.Grid1.CellPicture = null;
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 124;
            this.Grid1.ColSel = 1;
            this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid1.ColumnHeadersVisible = true;
            this.Grid1.ColumnHeaderText = "";
            this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.CtlEnabled = true;
            this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid1.CtlText = "";
            this.Grid1.CurrentCellEnabled = true;
            this.Grid1.CurrentCellHasChangeHistory = false;
            this.Grid1.CurrentCellOverridden = false;
            this.Grid1.CursorDirection = 0;
            this.Grid1.FillRepeat = true;
            this.Grid1.FixedCols = 1;
            this.Grid1.FixedRows = 1;
            this.Grid1.FocusRect = false;
            this.Grid1.FontWidth = 9F;
            this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            this.Grid1.ForeColorSel = System.Drawing.Color.White;
            this.Grid1.FormatString = "";
            this.Grid1.GridColor = System.Drawing.Color.Silver;
            this.Grid1.GridColorFixed = System.Drawing.Color.Black;
            this.Grid1.GridLinesVisible = true;
            this.Grid1.GridLineWidth = 1;
            this.Grid1.HorisontalGridLinesVisibleOnly = true;
            this.Grid1.IsGridWorkingControl = false;
            this.Grid1.IsShowingChangeHistory = false;
            this.Grid1.KeepLineGuidsWithRowContent = false;
            this.Grid1.KillHighlight = false;
            this.Grid1.LeftCol = 1;
            this.Grid1.Location = new System.Drawing.Point(-3, 3);
            this.Grid1.Lookup = false;
            this.Grid1.MaxRows = 5000;
            this.Grid1.MouseIcon = null;
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = false;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.PictureType = 0;
            this.Grid1.Quicklist = false;
            this.Grid1.Redraw = false;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new System.Drawing.Size(721, 322);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 0;
            this.Grid1.Tag = "";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new VELNENIX.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new VELNENIX.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new VELNENIX.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.EnterCell += new VELNENIX.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(this.Grid1_EnterCell);
            this.Grid1.LeaveCell += new VELNENIX.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new VELNENIX.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            // 
            // Frame_Total
            // 
            Frame_Total.BackColor = System.Drawing.SystemColors.MenuBar;
            Frame_Total.Controls.Add(btnCancel);
            Frame_Total.Controls.Add(progressBar1);
            Frame_Total.Controls.Add(this._Btn_View_1);
            Frame_Total.CurrentX = 0;
            Frame_Total.CurrentY = 0;
            Frame_Total.Cursor = System.Windows.Forms.Cursors.Default;
            Frame_Total.DataField = "";
            Frame_Total.Dock = System.Windows.Forms.DockStyle.Bottom;
            Frame_Total.DrawMode = 0;
            Frame_Total.DrawStyle = 0;
            Frame_Total.DrawWidth = 1;
            Frame_Total.FillColor = System.Drawing.SystemColors.ControlText;
            Frame_Total.FillStyle = 0;
            Frame_Total.ForeColor = System.Drawing.SystemColors.ControlText;
            Frame_Total.Location = new System.Drawing.Point(0, 452);
            Frame_Total.MouseIcon = null;
            Frame_Total.Name = "Frame_Total";
            Frame_Total.PaintBackground = true;
            Frame_Total.Redraw = true;
            Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Frame_Total.Size = new System.Drawing.Size(884, 29);
            Frame_Total.TabIndex = 4;
            Frame_Total.Text = "Frame2";
            StringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags)((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
                            | System.Drawing.StringFormatFlags.NoClip));
            StringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat1.Trimming = System.Drawing.StringTrimming.None;
            Frame_Total.TextWidthStringFormat = StringFormat1;
            // 
            // progressBar1
            // 
            progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            progressBar1.Location = new System.Drawing.Point(632, 4);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new System.Drawing.Size(251, 23);
            progressBar1.TabIndex = 16;
            progressBar1.Visible = false;
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { StatuBar1 });
            StatusBar1.Location = new System.Drawing.Point(0, 481);
            StatusBar1.Name = "StatusBar1";
            StatusBar1.Size = new System.Drawing.Size(884, 22);
            StatusBar1.SizingGrip = false;
            StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            StatuBar1.Name = "StatuBar1";
            StatuBar1.Size = new System.Drawing.Size(869, 17);
            StatuBar1.Spring = true;
            StatuBar1.Text = "toolStripStatusLabel1";
            StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // List1
            // 
            this.List1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.List1.BackColor = System.Drawing.SystemColors.Window;
            this.List1.CheckOnClick = true;
            this.List1.Cursor = System.Windows.Forms.Cursors.Default;
            this.List1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.List1.IntegralHeight = false;
            this.List1.Location = new System.Drawing.Point(12, 6);
            this.List1.Name = "List1";
            this.List1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.List1.Size = new System.Drawing.Size(143, 316);
            this.List1.Sorted = true;
            this.List1.TabIndex = 55;
            this.List1.SelectedIndexChanged += new System.EventHandler(this.List1_SelectedIndexChanged);
            this.List1.DoubleClick += new System.EventHandler(this.List1_DoubleClick);
            // 
            // splitContainer1
            // 
            splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            splitContainer1.Location = new System.Drawing.Point(0, 117);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(this.List1);
            splitContainer1.Panel1MinSize = 130;
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(this.Text2);
            splitContainer1.Panel2.Controls.Add(_Btn_Gtx_1);
            splitContainer1.Panel2.Controls.Add(Grid1);
            splitContainer1.Size = new System.Drawing.Size(882, 335);
            splitContainer1.SplitterDistance = 160;
            splitContainer1.TabIndex = 60;
            // 
            // Frame_GridBtn
            // 
            Frame_GridBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            Frame_GridBtn.BackColor = System.Drawing.SystemColors.Control;
            Frame_GridBtn.Controls.Add(this._Btn_Grd_14);
            Frame_GridBtn.Controls.Add(label3);
            Frame_GridBtn.Controls.Add(_Btn_Grd_13);
            Frame_GridBtn.Controls.Add(_Btn_Grd_12);
            Frame_GridBtn.CurrentX = 0;
            Frame_GridBtn.CurrentY = 0;
            Frame_GridBtn.Cursor = System.Windows.Forms.Cursors.Default;
            Frame_GridBtn.DataField = "";
            Frame_GridBtn.DrawMode = 0;
            Frame_GridBtn.DrawStyle = 0;
            Frame_GridBtn.DrawWidth = 1;
            Frame_GridBtn.FillColor = System.Drawing.SystemColors.ControlText;
            Frame_GridBtn.FillStyle = 0;
            Frame_GridBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            Frame_GridBtn.ImeMode = System.Windows.Forms.ImeMode.On;
            Frame_GridBtn.Location = new System.Drawing.Point(622, 63);
            Frame_GridBtn.MouseIcon = null;
            Frame_GridBtn.Name = "Frame_GridBtn";
            Frame_GridBtn.PaintBackground = true;
            Frame_GridBtn.Redraw = true;
            Frame_GridBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Frame_GridBtn.Size = new System.Drawing.Size(263, 53);
            Frame_GridBtn.TabIndex = 61;
            Frame_GridBtn.Text = "Frame2";
            StringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags)((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
                            | System.Drawing.StringFormatFlags.NoClip));
            StringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat2.Trimming = System.Drawing.StringTrimming.None;
            Frame_GridBtn.TextWidthStringFormat = StringFormat2;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.ForeColor = System.Drawing.SystemColors.WindowText;
            label3.Location = new System.Drawing.Point(-2, 4);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(147, 15);
            label3.TabIndex = 33;
            label3.Text = "Outlook syncing selection:";
            // 
            // lblOutlookInstruction
            // 
            lblOutlookInstruction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            lblOutlookInstruction.AutoSize = true;
            lblOutlookInstruction.BackColor = System.Drawing.Color.LemonChiffon;
            lblOutlookInstruction.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblOutlookInstruction.Cursor = System.Windows.Forms.Cursors.Default;
            lblOutlookInstruction.ForeColor = System.Drawing.Color.Black;
            lblOutlookInstruction.Location = new System.Drawing.Point(391, 63);
            lblOutlookInstruction.Name = "lblOutlookInstruction";
            lblOutlookInstruction.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            lblOutlookInstruction.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblOutlookInstruction.Size = new System.Drawing.Size(222, 53);
            lblOutlookInstruction.TabIndex = 42;
            lblOutlookInstruction.Text = "Double click in the 'Link with Outlook'\r\ncolumn to change the action for the\r\ncontact when syncing with Outlook.";
            lblOutlookInstruction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(884, 27);
            this.mbToolBar1.TabIndex = 64;
            this.mbToolBar1.TabStop = false;

            // Frm7_4
            // 
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(884, 503);
            Controls.Add(this.mbToolBar1);
            Controls.Add(lblOutlookInstruction);
            Controls.Add(chkShowCompanies);
            Controls.Add(Frame_GridBtn);
            Controls.Add(splitContainer1);
            Controls.Add(Frame_Total); 
            Controls.Add(StatusBar1);
            Controls.Add(MainMenu1);
            Cursor = System.Windows.Forms.Cursors.Default;
            Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            HelpContextID = 18016;
            Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            Location = new System.Drawing.Point(29, 124);
            MinimumSize = new System.Drawing.Size(800, 300);
            Name = "Frm7_4";
            RightToLeft = System.Windows.Forms.RightToLeft.No;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "7-4 Contact Manager";
            Activated += new System.EventHandler(Form_Activated);
            Closed += new System.EventHandler(Frm7_4_Closed);
            Deactivate += new System.EventHandler(Form_Deactivate);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(Frm7_4_FormClosing);
            Load += new System.EventHandler(Frm7_4_Load);
            Shown += new System.EventHandler(Frm7_4_Shown);
            KeyDown += new System.Windows.Forms.KeyEventHandler(Frm7_4_KeyDown);
            Resize += new System.EventHandler(Frm7_4_Resize);
            MainMenu1.ResumeLayout(false);
            MainMenu1.PerformLayout();
            Frame_Total.ResumeLayout(false);
            StatusBar1.ResumeLayout(false);
            StatusBar1.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            Frame_GridBtn.ResumeLayout(false);
            Frame_GridBtn.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
