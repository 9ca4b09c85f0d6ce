using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	partial class Frm5_2_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{


        [DebuggerStepThrough()]
        void InitializeComponentPart6()
        {
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.LeaveCell += Grid1_LeaveCell;
            this.Grid1.RowColChange += Grid1_RowColChange;
            this.Grid1.Scroll += Grid1_Scroll;
            this.Grid1.MultiCellSelectionChanged += Grid1_MultiCellSelectionChanged;
            this._SSTab1_TabPage5.BackColor = System.Drawing.Color.Transparent;
            this._SSTab1_TabPage5.Controls.Add(this.panel2);
            this._SSTab1_TabPage5.Location = new System.Drawing.Point(4, 26);
            this._SSTab1_TabPage5.Margin = new System.Windows.Forms.Padding(0);
            this._SSTab1_TabPage5.Name = "_SSTab1_TabPage5";
            this._SSTab1_TabPage5.Size = new System.Drawing.Size(752, 387);
            this._SSTab1_TabPage5.TabIndex = 3;
            this._SSTab1_TabPage5.Tag = "mscfld.521tp5";
            this._SSTab1_TabPage5.Text = "Additional Contacts";
            this._SSTab1_TabPage5.UseVisualStyleBackColor = true;
            // 
            // Panel2
            // 
            panel2.BackColor = System.Drawing.SystemColors.Control;
            panel2.Controls.Add(_Btn_Gtx_2);
            panel2.Controls.Add(Text3);
            panel2.Controls.Add(Grid2);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Margin = new System.Windows.Forms.Padding(0);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(752, 387);
            panel2.TabIndex = 132;
            // 
            // Text3
            // 
            Text3.AcceptsReturn = true;
            Text3.BackColor = System.Drawing.SystemColors.Window;
            Text3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            Text3.Cursor = System.Windows.Forms.Cursors.IBeam;
            Text3.DataChanged = true;
            Text3.DataField = "";
            Text3.ForeColor = System.Drawing.SystemColors.WindowText;
            Text3.HasChangeHistory = false;
            Text3.HasSecurity = false;
            Text3.HideCaret = false;
            Text3.IsGridTextBox = true;
            Text3.KillF7Default = false;
            Text3.Location = new System.Drawing.Point(124, 86);
            Text3.MaxLength = 0;
            Text3.Name = "Text3";
            Text3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Text3.SelectTextOnEnter = true;
            Text3.Size = new System.Drawing.Size(216, 16);
            Text3.SuppressMessages = false;
            Text3.SuppressSelectOnFocus = false;
            Text3.TabIndex = 133;
            Text3.Text = "Text3";
            Text3.UnderlineColor = System.Drawing.Color.Red;
            Text3.Visible = false;
            Text3.TextChanged += Text3_TextChanged;
            Text3.Enter += Text3_Enter;
            Text3.KeyDown += Text3_KeyDown;
            Text3.KeyPress += Text3_KeyPress;
            Text3.Leave += Text3_Leave;
            Text3.MouseDown += Text3_MouseDown;
            // 
            // Grid2
            // 
            Grid2.AllowBigSelection = false;
            Grid2.AllowColumnAccessToHiddenRows = false;
            Grid2.AllowUserToResizeColumns = true;
            Grid2.AllowUserToResizeRows = false;
            Grid2.AlternateGridColors = true;
            Grid2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            Grid2.BackColor = System.Drawing.SystemColors.Window;
            Grid2.BackColorBkg = System.Drawing.Color.Gray;
            Grid2.BackColorFixed = System.Drawing.SystemColors.Control;
            Grid2.BackColorSel = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            Grid2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Grid2.Calendar = false;
            Grid2.CellAlignment = 0;
            Grid2.CellBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            Grid2.CellFontBold = false;
            Grid2.CellFontItalic = false;
            Grid2.CellFontName = "Segoe UI";
            Grid2.CellFontSize = 9F;
            Grid2.CellFontStrikeThrough = false;
            Grid2.CellFontUnderline = false;
            Grid2.CellFontWidth = 9F;
            Grid2.CellForeColor = System.Drawing.Color.White;
            Grid2.CellHeaderPicture = null;
            Grid2.CellPicture = null;
            Grid2.CellPictureAlignment = 0;
            Grid2.Clip = "";
            Grid2.Col = 1;
            Grid2.Cols = 28;
            Grid2.ColSel = 1;
            Grid2.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            Grid2.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            Grid2.ColumnHeadersVisible = true;
            Grid2.ColumnHeaderText = "";
            Grid2.CtlBackColor = System.Drawing.SystemColors.Control;
            Grid2.CtlEnabled = true;
            Grid2.CtlForeColor = System.Drawing.SystemColors.WindowText;
            Grid2.CtlText = "";
            Grid2.CurrentCellEnabled = true;
            Grid2.CurrentCellHasChangeHistory = false;
            Grid2.CurrentCellOverridden = false;
            Grid2.CursorDirection = 0;
            Grid2.FillRepeat = false;
            Grid2.FixedCols = 1;
            Grid2.FixedRows = 1;
            Grid2.FocusRect = true;
            Grid2.FontWidth = 9F;
            Grid2.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            Grid2.ForeColorSel = System.Drawing.Color.White;
            Grid2.FormatString = "";
            Grid2.GridColor = System.Drawing.Color.Silver;
            Grid2.GridColorFixed = System.Drawing.Color.Black;
            Grid2.GridLinesVisible = true;
            Grid2.GridLineWidth = 1;
            Grid2.HorisontalGridLinesVisibleOnly = true;
            Grid2.IsGridWorkingControl = false;
            Grid2.IsShowingChangeHistory = false;
            Grid2.KeepLineGuidsWithRowContent = false;
            Grid2.KillHighlight = false;
            Grid2.LeftCol = 1;
            Grid2.Location = new System.Drawing.Point(0, 10);
            Grid2.Lookup = false;
            Grid2.MaxRows = 1000;
            Grid2.MouseIcon = null;
            Grid2.Name = "Grid2";
            Grid2.NoEditFlag = false;
            Grid2.Outlook = false;
            Grid2.Picklist = false;
            Grid2.PictureBackColor = System.Drawing.SystemColors.Control;
            Grid2.PictureType = 0;
            Grid2.Quicklist = false;
            Grid2.Redraw = true;
            Grid2.Row = 1;
            Grid2.RowHeadersVisible = true;
            Grid2.RowHeightMin = 0;
            Grid2.Rows = 21;
            Grid2.RowSel = 1;
            Grid2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            Grid2.ScrollTrack = false;
            Grid2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            Grid2.Shortcut = false;
            Grid2.Size = new System.Drawing.Size(752, 370);
            Grid2.SortColumn = 0;
            Grid2.SortOrder = System.Windows.Forms.SortOrder.None;
            Grid2.SuppressEnterCell = false;
            Grid2.SuppressLeaveCell = false;
            Grid2.SupressDefault = false;
            Grid2.TabIndex = 132;
            Grid2.Tag = "empcnt";
            Grid2.TextDefault = "";
            Grid2.TextDisplay = true;
            Grid2.TextOffset = 0;
            Grid2.TopRow = 1;
            Grid2.UserTag1 = "";
            Grid2.WordWrap = false;
            Grid2.ColResize += Grid2_ColResize;
            Grid2.DblClick += Grid2_DblClick;
            Grid2.KeyDown += Grid2_KeyDownEvent;
            Grid2.KeyPress += Grid2_KeyPressEvent;
            Grid2.ColumnHeaderDblClick += Grid2_ColumnHeaderDblClick;
            Grid2.Leave += Grid2_Leave;
            Grid2.Enter += Grid2_Enter;
            Grid2.MouseDown += Grid2_MouseDownEvent;
            Grid2.LeaveCell += Grid2_LeaveCell;
            Grid2.RowColChange += Grid2_RowColChange;
            Grid2.Scroll += Grid2_Scroll;
            this._SSTab1_TabPage6.Controls.Add(this.panel6);
            this._SSTab1_TabPage6.Location = new System.Drawing.Point(4, 26);
            this._SSTab1_TabPage6.Name = "_SSTab1_TabPage6";
            this._SSTab1_TabPage6.Size = new System.Drawing.Size(752, 387);
            this._SSTab1_TabPage6.TabIndex = 6;
            this._SSTab1_TabPage6.Tag = "mscfld.521tp6";
            this._SSTab1_TabPage6.Text = " ACA";
            this._SSTab1_TabPage6.UseVisualStyleBackColor = true;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.SystemColors.Control;
            this.panel6.Controls.Add(this.label20);
            this.panel6.Controls.Add(this._Check1_8);
            this.panel6.Controls.Add(this.pnlACACoveredIndividualsHeader);
            this.panel6.Controls.Add(this.cmbACAYear);
            this.panel6.Controls.Add(this.lblCoveredIndividualsSectionHeader);
            this.panel6.Controls.Add(this.pnlACACoveredIndividuals);
            this.panel6.Controls.Add(this.pnlACAEmployeeMonthlyCodes);
            this.panel6.Controls.Add(this.label15);
            this.panel6.Controls.Add(this.label18);
            this.panel6.Controls.Add(this.label17);
            this.panel6.Controls.Add(this.label16);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(752, 387);
            this.panel6.TabIndex = 133;
            // 
            // label20
            // 
            this.label20.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label20.Location = new System.Drawing.Point(3, 197);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(168, 18);
            this.label20.TabIndex = 191;
            this.label20.Text = "Zip Code";
            this.label20.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Check1_8
            // 
            this._Check1_8.AutoSize = true;
            this._Check1_8.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_8.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_8.DataChanged = false;
            this._Check1_8.DataField = "employ.acaelc";
            this._Check1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_8.HasChangeHistory = false;
            this._Check1_8.HasSecurity = false;
            this._Check1_8.Location = new System.Drawing.Point(176, 21);
            this._Check1_8.Name = "_Check1_8";
            this._Check1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_8.Size = new System.Drawing.Size(170, 19);
            this._Check1_8.TabIndex = 140;
            this._Check1_8.Tag = "ND";
            this._Check1_8.Text = "Consent for Electronic ACA";
            this._Check1_8.UseVisualStyleBackColor = false;
            this._Check1_8.Click += Check1_Click;
            this._Check1_8.Enter += Check1_Enter;
            this._Check1_8.KeyDown += Check1_KeyDown;
            this._Check1_8.KeyPress += Check1_KeyPress;
            // 
            // pnlACACoveredIndividualsHeader
            // 
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.label19);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_DOB);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Name);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Dec);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Relation);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Nov);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_SSN);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Apr);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Jan);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_May);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Feb);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Jun);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Mar);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Jul);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Oct);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Aug);
            this.pnlACACoveredIndividualsHeader.Controls.Add(this.lblCoveredIndividual_Sep);
            this.pnlACACoveredIndividualsHeader.Location = new System.Drawing.Point(22, 282);
            this.pnlACACoveredIndividualsHeader.Name = "pnlACACoveredIndividualsHeader";
            this.pnlACACoveredIndividualsHeader.Size = new System.Drawing.Size(823, 40);
            this.pnlACACoveredIndividualsHeader.TabIndex = 4;
            // 
            // label19
            // 
            this.label19.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label19.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label19.Location = new System.Drawing.Point(492, 3);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(313, 15);
            this.label19.TabIndex = 102;
            this.label19.Text = "|----Select each month the individual has coverage----|";
            // 
            // lblCoveredIndividual_DOB
            // 
            this.lblCoveredIndividual_DOB.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_DOB.AutoSize = true;
            this.lblCoveredIndividual_DOB.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_DOB.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_DOB.Location = new System.Drawing.Point(397, 23);
            this.lblCoveredIndividual_DOB.Name = "lblCoveredIndividual_DOB";
            this.lblCoveredIndividual_DOB.Size = new System.Drawing.Size(80, 15);
            this.lblCoveredIndividual_DOB.TabIndex = 89;
            this.lblCoveredIndividual_DOB.Text = "Date of Birth";
            // 
            // lblCoveredIndividual_Name
            // 
            this.lblCoveredIndividual_Name.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Name.AutoSize = true;
            this.lblCoveredIndividual_Name.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Name.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Name.Location = new System.Drawing.Point(-2, 23);
            this.lblCoveredIndividual_Name.Name = "lblCoveredIndividual_Name";
            this.lblCoveredIndividual_Name.Size = new System.Drawing.Size(170, 15);
            this.lblCoveredIndividual_Name.TabIndex = 0;
            this.lblCoveredIndividual_Name.Text = "* Name of Covered Individual";
            // 
            // lblCoveredIndividual_Dec
            // 
            this.lblCoveredIndividual_Dec.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Dec.AutoSize = true;
            this.lblCoveredIndividual_Dec.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Dec.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Dec.Location = new System.Drawing.Point(776, 23);
            this.lblCoveredIndividual_Dec.Name = "lblCoveredIndividual_Dec";
            this.lblCoveredIndividual_Dec.Size = new System.Drawing.Size(29, 15);
            this.lblCoveredIndividual_Dec.TabIndex = 101;
            this.lblCoveredIndividual_Dec.Text = "Dec";
            // 
            // lblCoveredIndividual_Relation
            // 
            this.lblCoveredIndividual_Relation.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Relation.AutoSize = true;
            this.lblCoveredIndividual_Relation.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Relation.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Relation.Location = new System.Drawing.Point(233, 23);
            this.lblCoveredIndividual_Relation.Name = "lblCoveredIndividual_Relation";
            this.lblCoveredIndividual_Relation.Size = new System.Drawing.Size(61, 15);
            this.lblCoveredIndividual_Relation.TabIndex = 87;
            this.lblCoveredIndividual_Relation.Text = "* Relation";
            // 
            // lblCoveredIndividual_Nov
            // 
            this.lblCoveredIndividual_Nov.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Nov.AutoSize = true;
            this.lblCoveredIndividual_Nov.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Nov.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Nov.Location = new System.Drawing.Point(749, 23);
            this.lblCoveredIndividual_Nov.Name = "lblCoveredIndividual_Nov";
            this.lblCoveredIndividual_Nov.Size = new System.Drawing.Size(30, 15);
            this.lblCoveredIndividual_Nov.TabIndex = 100;
            this.lblCoveredIndividual_Nov.Text = "Nov";
            // 
            // lblCoveredIndividual_SSN
            // 
            this.lblCoveredIndividual_SSN.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_SSN.AutoSize = true;
            this.lblCoveredIndividual_SSN.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_SSN.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_SSN.Location = new System.Drawing.Point(316, 23);
            this.lblCoveredIndividual_SSN.Name = "lblCoveredIndividual_SSN";
            this.lblCoveredIndividual_SSN.Size = new System.Drawing.Size(30, 15);
            this.lblCoveredIndividual_SSN.TabIndex = 88;
            this.lblCoveredIndividual_SSN.Text = "SSN";
            // 
            // lblCoveredIndividual_Apr
            // 
            this.lblCoveredIndividual_Apr.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Apr.AutoSize = true;
            this.lblCoveredIndividual_Apr.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Apr.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Apr.Location = new System.Drawing.Point(569, 23);
            this.lblCoveredIndividual_Apr.Name = "lblCoveredIndividual_Apr";
            this.lblCoveredIndividual_Apr.Size = new System.Drawing.Size(27, 15);
            this.lblCoveredIndividual_Apr.TabIndex = 99;
            this.lblCoveredIndividual_Apr.Text = "Apr";
            // 
            // lblCoveredIndividual_Jan
            // 
            this.lblCoveredIndividual_Jan.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Jan.AutoSize = true;
            this.lblCoveredIndividual_Jan.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Jan.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Jan.Location = new System.Drawing.Point(492, 23);
            this.lblCoveredIndividual_Jan.Name = "lblCoveredIndividual_Jan";
            this.lblCoveredIndividual_Jan.Size = new System.Drawing.Size(25, 15);
            this.lblCoveredIndividual_Jan.TabIndex = 90;
            this.lblCoveredIndividual_Jan.Text = "Jan";
            // 
            // lblCoveredIndividual_May
            // 
            this.lblCoveredIndividual_May.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_May.AutoSize = true;
            this.lblCoveredIndividual_May.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_May.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_May.Location = new System.Drawing.Point(594, 23);
            this.lblCoveredIndividual_May.Name = "lblCoveredIndividual_May";
            this.lblCoveredIndividual_May.Size = new System.Drawing.Size(30, 15);
            this.lblCoveredIndividual_May.TabIndex = 98;
            this.lblCoveredIndividual_May.Text = "May";
            // 
            // lblCoveredIndividual_Feb
            // 
            this.lblCoveredIndividual_Feb.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Feb.AutoSize = true;
            this.lblCoveredIndividual_Feb.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Feb.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Feb.Location = new System.Drawing.Point(517, 23);
            this.lblCoveredIndividual_Feb.Name = "lblCoveredIndividual_Feb";
            this.lblCoveredIndividual_Feb.Size = new System.Drawing.Size(27, 15);
            this.lblCoveredIndividual_Feb.TabIndex = 91;
            this.lblCoveredIndividual_Feb.Text = "Feb";
            // 
            // lblCoveredIndividual_Jun
            // 
            this.lblCoveredIndividual_Jun.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Jun.AutoSize = true;
            this.lblCoveredIndividual_Jun.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Jun.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Jun.Location = new System.Drawing.Point(621, 23);
            this.lblCoveredIndividual_Jun.Name = "lblCoveredIndividual_Jun";
            this.lblCoveredIndividual_Jun.Size = new System.Drawing.Size(26, 15);
            this.lblCoveredIndividual_Jun.TabIndex = 97;
            this.lblCoveredIndividual_Jun.Text = "Jun";
            // 
            // lblCoveredIndividual_Mar
            // 
            this.lblCoveredIndividual_Mar.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Mar.AutoSize = true;
            this.lblCoveredIndividual_Mar.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Mar.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Mar.Location = new System.Drawing.Point(542, 23);
            this.lblCoveredIndividual_Mar.Name = "lblCoveredIndividual_Mar";
            this.lblCoveredIndividual_Mar.Size = new System.Drawing.Size(29, 15);
            this.lblCoveredIndividual_Mar.TabIndex = 92;
            this.lblCoveredIndividual_Mar.Text = "Mar";
            // 
            // lblCoveredIndividual_Jul
            // 
            this.lblCoveredIndividual_Jul.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Jul.AutoSize = true;
            this.lblCoveredIndividual_Jul.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Jul.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Jul.Location = new System.Drawing.Point(648, 23);
            this.lblCoveredIndividual_Jul.Name = "lblCoveredIndividual_Jul";
            this.lblCoveredIndividual_Jul.Size = new System.Drawing.Size(22, 15);
            this.lblCoveredIndividual_Jul.TabIndex = 96;
            this.lblCoveredIndividual_Jul.Text = "Jul";
            // 
            // lblCoveredIndividual_Oct
            // 
            this.lblCoveredIndividual_Oct.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Oct.AutoSize = true;
            this.lblCoveredIndividual_Oct.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Oct.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Oct.Location = new System.Drawing.Point(724, 23);
            this.lblCoveredIndividual_Oct.Name = "lblCoveredIndividual_Oct";
            this.lblCoveredIndividual_Oct.Size = new System.Drawing.Size(27, 15);
            this.lblCoveredIndividual_Oct.TabIndex = 93;
            this.lblCoveredIndividual_Oct.Text = "Oct";
            // 
            // lblCoveredIndividual_Aug
            // 
            this.lblCoveredIndividual_Aug.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Aug.AutoSize = true;
            this.lblCoveredIndividual_Aug.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Aug.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Aug.Location = new System.Drawing.Point(672, 23);
            this.lblCoveredIndividual_Aug.Name = "lblCoveredIndividual_Aug";
            this.lblCoveredIndividual_Aug.Size = new System.Drawing.Size(29, 15);
            this.lblCoveredIndividual_Aug.TabIndex = 95;
            this.lblCoveredIndividual_Aug.Text = "Aug";
            // 
            // lblCoveredIndividual_Sep
            // 
            this.lblCoveredIndividual_Sep.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.lblCoveredIndividual_Sep.AutoSize = true;
            this.lblCoveredIndividual_Sep.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividual_Sep.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividual_Sep.Location = new System.Drawing.Point(699, 23);
            this.lblCoveredIndividual_Sep.Name = "lblCoveredIndividual_Sep";
            this.lblCoveredIndividual_Sep.Size = new System.Drawing.Size(28, 15);
            this.lblCoveredIndividual_Sep.TabIndex = 94;
            this.lblCoveredIndividual_Sep.Text = "Sep";
            // 
            // cmbACAYear
            // 
            this.cmbACAYear.BackColor = System.Drawing.SystemColors.Window;
            this.cmbACAYear.DataChanged = false;
            this.cmbACAYear.DataField = "";
            this.cmbACAYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbACAYear.DropDownStyleIsDropDown = false;
            this.cmbACAYear.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.cmbACAYear.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbACAYear.FormattingEnabled = true;
            this.cmbACAYear.HasChangeHistory = false;
            this.cmbACAYear.HasSecurity = false;
            this.cmbACAYear.Location = new System.Drawing.Point(22, 54);
            this.cmbACAYear.Name = "cmbACAYear";
            this.cmbACAYear.Size = new System.Drawing.Size(99, 23);
            this.cmbACAYear.TabIndex = 2;
            this.cmbACAYear.Tag = "ND";
            this.cmbACAYear.SelectedIndexChanged += new System.EventHandler(cmbACAYear_SelectedIndexChanged);
            this.cmbACAYear.Enter += cmbACAYear_Enter;
            // 
            // lblCoveredIndividualsSectionHeader
            // 
            this.lblCoveredIndividualsSectionHeader.AutoSize = true;
            this.lblCoveredIndividualsSectionHeader.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCoveredIndividualsSectionHeader.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCoveredIndividualsSectionHeader.Location = new System.Drawing.Point(20, 262);
            this.lblCoveredIndividualsSectionHeader.Name = "lblCoveredIndividualsSectionHeader";
            this.lblCoveredIndividualsSectionHeader.Size = new System.Drawing.Size(404, 15);
            this.lblCoveredIndividualsSectionHeader.TabIndex = 102;
            this.lblCoveredIndividualsSectionHeader.Text = "Covered Individuals (for employers that provide self-insured coverage):";
            // 
            // pnlACACoveredIndividuals
            // 
            this.pnlACACoveredIndividuals.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
            this.pnlACACoveredIndividuals.Controls.Add(this.btnAddCoveredIndividual);
            this.pnlACACoveredIndividuals.Location = new System.Drawing.Point(21, 321);
            this.pnlACACoveredIndividuals.Name = "pnlACACoveredIndividuals";
            this.pnlACACoveredIndividuals.Size = new System.Drawing.Size(708, 46);
            this.pnlACACoveredIndividuals.TabIndex = 210;
            this.pnlACACoveredIndividuals.Resize += pnlACACoveredIndividuals_Resize;
            // 
            // btnAddCoveredIndividual
            // 
            this.btnAddCoveredIndividual.Location = new System.Drawing.Point(0, 0);
            this.btnAddCoveredIndividual.Name = "btnAddCoveredIndividual";
            this.btnAddCoveredIndividual.Size = new System.Drawing.Size(100, 25);
            this.btnAddCoveredIndividual.TabIndex = 0;
            this.btnAddCoveredIndividual.Text = "Add Individual";
            this.btnAddCoveredIndividual.UseVisualStyleBackColor = true;
            this.btnAddCoveredIndividual.Click += new System.EventHandler(this.btnAddCoveredIndividual_Click);
            this.btnAddCoveredIndividual.Enter += btnAddCoveredIndividual_Enter;
            // 
            // pnlACAEmployeeMonthlyCodes
            // 
            this.pnlACAEmployeeMonthlyCodes.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.pnlACAEmployeeMonthlyCodes.AutoScroll = true;
            this.pnlACAEmployeeMonthlyCodes.AutoScrollMargin = new System.Drawing.Size(2, 0);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverageZipCode_12);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverageZipCode_11);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverageZipCode_10);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverageZipCode_9);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverageZipCode_8);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverageZipCode_7);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverageZipCode_6);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverageZipCode_5);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverageZipCode_4);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverageZipCode_3);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverageZipCode_2);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverageZipCode_1);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAWorkStatus_12);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAMinPlanPremium_12);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this.lblACA_ColumnHeader_December);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACASafeHarbor_12);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverage_12);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAWorkStatus_11);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAMinPlanPremium_11);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this.lblACA_ColumnHeader_November);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACASafeHarbor_11);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverage_11);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAWorkStatus_10);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAMinPlanPremium_10);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this.lblACA_ColumnHeader_October);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACASafeHarbor_10);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverage_10);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAWorkStatus_9);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAMinPlanPremium_9);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this.lblACA_ColumnHeader_September);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACASafeHarbor_9);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverage_9);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAWorkStatus_8);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAMinPlanPremium_8);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this.lblACA_ColumnHeader_August);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACASafeHarbor_8);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverage_8);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAWorkStatus_7);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAMinPlanPremium_7);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this.lblACA_ColumnHeader_July);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACASafeHarbor_7);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverage_7);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAWorkStatus_6);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAMinPlanPremium_6);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this.lblACA_ColumnHeader_June);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACASafeHarbor_6);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverage_6);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAWorkStatus_5);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAMinPlanPremium_5);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this.lblACA_ColumnHeader_May);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACASafeHarbor_5);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverage_5);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAWorkStatus_4);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAMinPlanPremium_4);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this.lblACA_ColumnHeader_April);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACASafeHarbor_4);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverage_4);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAWorkStatus_3);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAMinPlanPremium_3);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this.lblACA_ColumnHeader_March);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACASafeHarbor_3);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverage_3);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAWorkStatus_2);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAMinPlanPremium_2);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this.lblACA_ColumnHeader_February);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACASafeHarbor_2);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverage_2);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAWorkStatus_1);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAMinPlanPremium_1);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this.lblACA_ColumnHeader_January);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACASafeHarbor_1);
            this.pnlACAEmployeeMonthlyCodes.Controls.Add(this._ACAOfferOfCoverage_1);
            this.pnlACAEmployeeMonthlyCodes.Location = new System.Drawing.Point(176, 54);
            this.pnlACAEmployeeMonthlyCodes.Name = "pnlACAEmployeeMonthlyCodes";
            this.pnlACAEmployeeMonthlyCodes.Size = new System.Drawing.Size(554, 184);
            this.pnlACAEmployeeMonthlyCodes.TabIndex = 141;
            this.pnlACAEmployeeMonthlyCodes.Scroll += pnlACAEmployeeMonthlyCodes_Scroll;
            // 
            // _ACAOfferOfCoverageZipCode_12
            // 
            this._ACAOfferOfCoverageZipCode_12.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverageZipCode_12.DataChanged = true;
            this._ACAOfferOfCoverageZipCode_12.DataField = "acaemp.zipcde";
            this._ACAOfferOfCoverageZipCode_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverageZipCode_12.HasChangeHistory = false;
            this._ACAOfferOfCoverageZipCode_12.HasSecurity = false;
            this._ACAOfferOfCoverageZipCode_12.HideCaret = false;
            this._ACAOfferOfCoverageZipCode_12.IsGridTextBox = false;
            this._ACAOfferOfCoverageZipCode_12.KillF7Default = false;
            this._ACAOfferOfCoverageZipCode_12.Location = new System.Drawing.Point(902, 140);
            this._ACAOfferOfCoverageZipCode_12.Name = "_ACAOfferOfCoverageZipCode_12";
            this._ACAOfferOfCoverageZipCode_12.SelectTextOnEnter = true;
            this._ACAOfferOfCoverageZipCode_12.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverageZipCode_12.SuppressMessages = false;
            this._ACAOfferOfCoverageZipCode_12.SuppressSelectOnFocus = false;
            this._ACAOfferOfCoverageZipCode_12.TabIndex = 201;
            this._ACAOfferOfCoverageZipCode_12.Tag = "ND";
            this._ACAOfferOfCoverageZipCode_12.UnderlineColor = System.Drawing.Color.Red;
            this._ACAOfferOfCoverageZipCode_12.TextChanged += new System.EventHandler(ACAOfferOfCoverageZipCode_TextChanged);
            this._ACAOfferOfCoverageZipCode_12.Enter += ACAOfferOfCoverageZipCode_Enter;
            this._ACAOfferOfCoverageZipCode_12.KeyDown += ACAOfferOfCoverageZipCode_KeyDown;
            this._ACAOfferOfCoverageZipCode_12.KeyPress += ACAOfferOfCoverageZipCode_KeyPress;
            this._ACAOfferOfCoverageZipCode_12.Leave += ACAOfferOfCoverageZipCode_Leave;
            // 
            // _ACAOfferOfCoverageZipCode_11
            // 
            this._ACAOfferOfCoverageZipCode_11.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverageZipCode_11.DataChanged = true;
            this._ACAOfferOfCoverageZipCode_11.DataField = "acaemp.zipcde";
            this._ACAOfferOfCoverageZipCode_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverageZipCode_11.HasChangeHistory = false;
            this._ACAOfferOfCoverageZipCode_11.HasSecurity = false;
            this._ACAOfferOfCoverageZipCode_11.HideCaret = false;
            this._ACAOfferOfCoverageZipCode_11.IsGridTextBox = false;
            this._ACAOfferOfCoverageZipCode_11.KillF7Default = false;
            this._ACAOfferOfCoverageZipCode_11.Location = new System.Drawing.Point(820, 140);
            this._ACAOfferOfCoverageZipCode_11.Name = "_ACAOfferOfCoverageZipCode_11";
            this._ACAOfferOfCoverageZipCode_11.SelectTextOnEnter = true;
            this._ACAOfferOfCoverageZipCode_11.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverageZipCode_11.SuppressMessages = false;
            this._ACAOfferOfCoverageZipCode_11.SuppressSelectOnFocus = false;
            this._ACAOfferOfCoverageZipCode_11.TabIndex = 196;
            this._ACAOfferOfCoverageZipCode_11.Tag = "ND";
            this._ACAOfferOfCoverageZipCode_11.UnderlineColor = System.Drawing.Color.Red;
            this._ACAOfferOfCoverageZipCode_11.TextChanged += new System.EventHandler(ACAOfferOfCoverageZipCode_TextChanged);
            this._ACAOfferOfCoverageZipCode_11.Enter += ACAOfferOfCoverageZipCode_Enter;
            this._ACAOfferOfCoverageZipCode_11.KeyDown += ACAOfferOfCoverageZipCode_KeyDown;
            this._ACAOfferOfCoverageZipCode_11.KeyPress += ACAOfferOfCoverageZipCode_KeyPress;
            this._ACAOfferOfCoverageZipCode_11.Leave += ACAOfferOfCoverageZipCode_Leave;
            // 
            // _ACAOfferOfCoverageZipCode_10
            // 
            this._ACAOfferOfCoverageZipCode_10.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverageZipCode_10.DataChanged = true;
            this._ACAOfferOfCoverageZipCode_10.DataField = "acaemp.zipcde";
            this._ACAOfferOfCoverageZipCode_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverageZipCode_10.HasChangeHistory = false;
            this._ACAOfferOfCoverageZipCode_10.HasSecurity = false;
            this._ACAOfferOfCoverageZipCode_10.HideCaret = false;
            this._ACAOfferOfCoverageZipCode_10.IsGridTextBox = false;
            this._ACAOfferOfCoverageZipCode_10.KillF7Default = false;
            this._ACAOfferOfCoverageZipCode_10.Location = new System.Drawing.Point(738, 140);
            this._ACAOfferOfCoverageZipCode_10.Name = "_ACAOfferOfCoverageZipCode_10";
            this._ACAOfferOfCoverageZipCode_10.SelectTextOnEnter = true;
            this._ACAOfferOfCoverageZipCode_10.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverageZipCode_10.SuppressMessages = false;
            this._ACAOfferOfCoverageZipCode_10.SuppressSelectOnFocus = false;
            this._ACAOfferOfCoverageZipCode_10.TabIndex = 191;
            this._ACAOfferOfCoverageZipCode_10.Tag = "ND";
            this._ACAOfferOfCoverageZipCode_10.UnderlineColor = System.Drawing.Color.Red;
            this._ACAOfferOfCoverageZipCode_10.TextChanged += new System.EventHandler(ACAOfferOfCoverageZipCode_TextChanged);
            this._ACAOfferOfCoverageZipCode_10.Enter += ACAOfferOfCoverageZipCode_Enter;
            this._ACAOfferOfCoverageZipCode_10.KeyDown += ACAOfferOfCoverageZipCode_KeyDown;
            this._ACAOfferOfCoverageZipCode_10.KeyPress += ACAOfferOfCoverageZipCode_KeyPress;
            this._ACAOfferOfCoverageZipCode_10.Leave += ACAOfferOfCoverageZipCode_Leave;
            // 
            // _ACAOfferOfCoverageZipCode_9
            // 
            this._ACAOfferOfCoverageZipCode_9.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverageZipCode_9.DataChanged = true;
            this._ACAOfferOfCoverageZipCode_9.DataField = "acaemp.zipcde";
            this._ACAOfferOfCoverageZipCode_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverageZipCode_9.HasChangeHistory = false;
            this._ACAOfferOfCoverageZipCode_9.HasSecurity = false;
            this._ACAOfferOfCoverageZipCode_9.HideCaret = false;
            this._ACAOfferOfCoverageZipCode_9.IsGridTextBox = false;
            this._ACAOfferOfCoverageZipCode_9.KillF7Default = false;
            this._ACAOfferOfCoverageZipCode_9.Location = new System.Drawing.Point(656, 140);
            this._ACAOfferOfCoverageZipCode_9.Name = "_ACAOfferOfCoverageZipCode_9";
            this._ACAOfferOfCoverageZipCode_9.SelectTextOnEnter = true;
            this._ACAOfferOfCoverageZipCode_9.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverageZipCode_9.SuppressMessages = false;
            this._ACAOfferOfCoverageZipCode_9.SuppressSelectOnFocus = false;
            this._ACAOfferOfCoverageZipCode_9.TabIndex = 186;
            this._ACAOfferOfCoverageZipCode_9.Tag = "ND";
            this._ACAOfferOfCoverageZipCode_9.UnderlineColor = System.Drawing.Color.Red;
            this._ACAOfferOfCoverageZipCode_9.TextChanged += new System.EventHandler(ACAOfferOfCoverageZipCode_TextChanged);
            this._ACAOfferOfCoverageZipCode_9.Enter += ACAOfferOfCoverageZipCode_Enter;
            this._ACAOfferOfCoverageZipCode_9.KeyDown += ACAOfferOfCoverageZipCode_KeyDown;
            this._ACAOfferOfCoverageZipCode_9.KeyPress += ACAOfferOfCoverageZipCode_KeyPress;
            this._ACAOfferOfCoverageZipCode_9.Leave += ACAOfferOfCoverageZipCode_Leave;
            // 
            // _ACAOfferOfCoverageZipCode_8
            // 
            this._ACAOfferOfCoverageZipCode_8.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverageZipCode_8.DataChanged = true;
            this._ACAOfferOfCoverageZipCode_8.DataField = "acaemp.zipcde";
            this._ACAOfferOfCoverageZipCode_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverageZipCode_8.HasChangeHistory = false;
            this._ACAOfferOfCoverageZipCode_8.HasSecurity = false;
            this._ACAOfferOfCoverageZipCode_8.HideCaret = false;
            this._ACAOfferOfCoverageZipCode_8.IsGridTextBox = false;
            this._ACAOfferOfCoverageZipCode_8.KillF7Default = false;
            this._ACAOfferOfCoverageZipCode_8.Location = new System.Drawing.Point(574, 140);
            this._ACAOfferOfCoverageZipCode_8.Name = "_ACAOfferOfCoverageZipCode_8";
            this._ACAOfferOfCoverageZipCode_8.SelectTextOnEnter = true;
            this._ACAOfferOfCoverageZipCode_8.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverageZipCode_8.SuppressMessages = false;
            this._ACAOfferOfCoverageZipCode_8.SuppressSelectOnFocus = false;
            this._ACAOfferOfCoverageZipCode_8.TabIndex = 181;
            this._ACAOfferOfCoverageZipCode_8.Tag = "ND";
            this._ACAOfferOfCoverageZipCode_8.UnderlineColor = System.Drawing.Color.Red;
            this._ACAOfferOfCoverageZipCode_8.TextChanged += new System.EventHandler(ACAOfferOfCoverageZipCode_TextChanged);
            this._ACAOfferOfCoverageZipCode_8.Enter += ACAOfferOfCoverageZipCode_Enter;
            this._ACAOfferOfCoverageZipCode_8.KeyDown += ACAOfferOfCoverageZipCode_KeyDown;
            this._ACAOfferOfCoverageZipCode_8.KeyPress += ACAOfferOfCoverageZipCode_KeyPress;
            this._ACAOfferOfCoverageZipCode_8.Leave += ACAOfferOfCoverageZipCode_Leave;
            // 
            // _ACAOfferOfCoverageZipCode_7
            // 
            this._ACAOfferOfCoverageZipCode_7.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverageZipCode_7.DataChanged = true;
            this._ACAOfferOfCoverageZipCode_7.DataField = "acaemp.zipcde";
            this._ACAOfferOfCoverageZipCode_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverageZipCode_7.HasChangeHistory = false;
            this._ACAOfferOfCoverageZipCode_7.HasSecurity = false;
            this._ACAOfferOfCoverageZipCode_7.HideCaret = false;
            this._ACAOfferOfCoverageZipCode_7.IsGridTextBox = false;
            this._ACAOfferOfCoverageZipCode_7.KillF7Default = false;
            this._ACAOfferOfCoverageZipCode_7.Location = new System.Drawing.Point(492, 140);
            this._ACAOfferOfCoverageZipCode_7.Name = "_ACAOfferOfCoverageZipCode_7";
            this._ACAOfferOfCoverageZipCode_7.SelectTextOnEnter = true;
            this._ACAOfferOfCoverageZipCode_7.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverageZipCode_7.SuppressMessages = false;
            this._ACAOfferOfCoverageZipCode_7.SuppressSelectOnFocus = false;
            this._ACAOfferOfCoverageZipCode_7.TabIndex = 176;
            this._ACAOfferOfCoverageZipCode_7.Tag = "ND";
            this._ACAOfferOfCoverageZipCode_7.UnderlineColor = System.Drawing.Color.Red;
            this._ACAOfferOfCoverageZipCode_7.TextChanged += new System.EventHandler(ACAOfferOfCoverageZipCode_TextChanged);
            this._ACAOfferOfCoverageZipCode_7.Enter += ACAOfferOfCoverageZipCode_Enter;
            this._ACAOfferOfCoverageZipCode_7.KeyDown += ACAOfferOfCoverageZipCode_KeyDown;
            this._ACAOfferOfCoverageZipCode_7.KeyPress += ACAOfferOfCoverageZipCode_KeyPress;
            this._ACAOfferOfCoverageZipCode_7.Leave += ACAOfferOfCoverageZipCode_Leave;
            // 
            // _ACAOfferOfCoverageZipCode_6
            // 
            this._ACAOfferOfCoverageZipCode_6.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverageZipCode_6.DataChanged = true;
            this._ACAOfferOfCoverageZipCode_6.DataField = "acaemp.zipcde";
            this._ACAOfferOfCoverageZipCode_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverageZipCode_6.HasChangeHistory = false;
            this._ACAOfferOfCoverageZipCode_6.HasSecurity = false;
            this._ACAOfferOfCoverageZipCode_6.HideCaret = false;
            this._ACAOfferOfCoverageZipCode_6.IsGridTextBox = false;
            this._ACAOfferOfCoverageZipCode_6.KillF7Default = false;
            this._ACAOfferOfCoverageZipCode_6.Location = new System.Drawing.Point(410, 140);
            this._ACAOfferOfCoverageZipCode_6.Name = "_ACAOfferOfCoverageZipCode_6";
            this._ACAOfferOfCoverageZipCode_6.SelectTextOnEnter = true;
            this._ACAOfferOfCoverageZipCode_6.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverageZipCode_6.SuppressMessages = false;
            this._ACAOfferOfCoverageZipCode_6.SuppressSelectOnFocus = false;
            this._ACAOfferOfCoverageZipCode_6.TabIndex = 171;
            this._ACAOfferOfCoverageZipCode_6.Tag = "ND";
            this._ACAOfferOfCoverageZipCode_6.UnderlineColor = System.Drawing.Color.Red;
            this._ACAOfferOfCoverageZipCode_6.TextChanged += new System.EventHandler(ACAOfferOfCoverageZipCode_TextChanged);
            this._ACAOfferOfCoverageZipCode_6.Enter += ACAOfferOfCoverageZipCode_Enter;
            this._ACAOfferOfCoverageZipCode_6.KeyDown += ACAOfferOfCoverageZipCode_KeyDown;
            this._ACAOfferOfCoverageZipCode_6.KeyPress += ACAOfferOfCoverageZipCode_KeyPress;
            this._ACAOfferOfCoverageZipCode_6.Leave += ACAOfferOfCoverageZipCode_Leave;
            // 
            // _ACAOfferOfCoverageZipCode_5
            // 
            this._ACAOfferOfCoverageZipCode_5.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverageZipCode_5.DataChanged = true;
            this._ACAOfferOfCoverageZipCode_5.DataField = "acaemp.zipcde";
            this._ACAOfferOfCoverageZipCode_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverageZipCode_5.HasChangeHistory = false;
            this._ACAOfferOfCoverageZipCode_5.HasSecurity = false;
            this._ACAOfferOfCoverageZipCode_5.HideCaret = false;
            this._ACAOfferOfCoverageZipCode_5.IsGridTextBox = false;
            this._ACAOfferOfCoverageZipCode_5.KillF7Default = false;
            this._ACAOfferOfCoverageZipCode_5.Location = new System.Drawing.Point(328, 140);
            this._ACAOfferOfCoverageZipCode_5.Name = "_ACAOfferOfCoverageZipCode_5";
            this._ACAOfferOfCoverageZipCode_5.SelectTextOnEnter = true;
            this._ACAOfferOfCoverageZipCode_5.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverageZipCode_5.SuppressMessages = false;
            this._ACAOfferOfCoverageZipCode_5.SuppressSelectOnFocus = false;
            this._ACAOfferOfCoverageZipCode_5.TabIndex = 166;
            this._ACAOfferOfCoverageZipCode_5.Tag = "ND";
            this._ACAOfferOfCoverageZipCode_5.UnderlineColor = System.Drawing.Color.Red;
            this._ACAOfferOfCoverageZipCode_5.TextChanged += new System.EventHandler(ACAOfferOfCoverageZipCode_TextChanged);
            this._ACAOfferOfCoverageZipCode_5.Enter += ACAOfferOfCoverageZipCode_Enter;
            this._ACAOfferOfCoverageZipCode_5.KeyDown += ACAOfferOfCoverageZipCode_KeyDown;
            this._ACAOfferOfCoverageZipCode_5.KeyPress += ACAOfferOfCoverageZipCode_KeyPress;
            this._ACAOfferOfCoverageZipCode_5.Leave += ACAOfferOfCoverageZipCode_Leave;
            // 
            // _ACAOfferOfCoverageZipCode_4
            // 
            this._ACAOfferOfCoverageZipCode_4.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverageZipCode_4.DataChanged = true;
            this._ACAOfferOfCoverageZipCode_4.DataField = "acaemp.zipcde";
            this._ACAOfferOfCoverageZipCode_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverageZipCode_4.HasChangeHistory = false;
            this._ACAOfferOfCoverageZipCode_4.HasSecurity = false;
            this._ACAOfferOfCoverageZipCode_4.HideCaret = false;
            this._ACAOfferOfCoverageZipCode_4.IsGridTextBox = false;
            this._ACAOfferOfCoverageZipCode_4.KillF7Default = false;
            this._ACAOfferOfCoverageZipCode_4.Location = new System.Drawing.Point(246, 140);
            this._ACAOfferOfCoverageZipCode_4.Name = "_ACAOfferOfCoverageZipCode_4";
            this._ACAOfferOfCoverageZipCode_4.SelectTextOnEnter = true;
            this._ACAOfferOfCoverageZipCode_4.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverageZipCode_4.SuppressMessages = false;
            this._ACAOfferOfCoverageZipCode_4.SuppressSelectOnFocus = false;
            this._ACAOfferOfCoverageZipCode_4.TabIndex = 161;
            this._ACAOfferOfCoverageZipCode_4.Tag = "ND";
            this._ACAOfferOfCoverageZipCode_4.UnderlineColor = System.Drawing.Color.Red;
            this._ACAOfferOfCoverageZipCode_4.TextChanged += new System.EventHandler(ACAOfferOfCoverageZipCode_TextChanged);
            this._ACAOfferOfCoverageZipCode_4.Enter += ACAOfferOfCoverageZipCode_Enter;
            this._ACAOfferOfCoverageZipCode_4.KeyDown += ACAOfferOfCoverageZipCode_KeyDown;
            this._ACAOfferOfCoverageZipCode_4.KeyPress += ACAOfferOfCoverageZipCode_KeyPress;
            this._ACAOfferOfCoverageZipCode_4.Leave += ACAOfferOfCoverageZipCode_Leave;
            // 
            // _ACAOfferOfCoverageZipCode_3
            // 
            this._ACAOfferOfCoverageZipCode_3.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverageZipCode_3.DataChanged = true;
            this._ACAOfferOfCoverageZipCode_3.DataField = "acaemp.zipcde";
            this._ACAOfferOfCoverageZipCode_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverageZipCode_3.HasChangeHistory = false;
            this._ACAOfferOfCoverageZipCode_3.HasSecurity = false;
            this._ACAOfferOfCoverageZipCode_3.HideCaret = false;
            this._ACAOfferOfCoverageZipCode_3.IsGridTextBox = false;
            this._ACAOfferOfCoverageZipCode_3.KillF7Default = false;
            this._ACAOfferOfCoverageZipCode_3.Location = new System.Drawing.Point(164, 140);
            this._ACAOfferOfCoverageZipCode_3.Name = "_ACAOfferOfCoverageZipCode_3";
            this._ACAOfferOfCoverageZipCode_3.SelectTextOnEnter = true;
            this._ACAOfferOfCoverageZipCode_3.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverageZipCode_3.SuppressMessages = false;
            this._ACAOfferOfCoverageZipCode_3.SuppressSelectOnFocus = false;
            this._ACAOfferOfCoverageZipCode_3.TabIndex = 156;
            this._ACAOfferOfCoverageZipCode_3.Tag = "ND";
            this._ACAOfferOfCoverageZipCode_3.UnderlineColor = System.Drawing.Color.Red;
            this._ACAOfferOfCoverageZipCode_3.TextChanged += new System.EventHandler(ACAOfferOfCoverageZipCode_TextChanged);
            this._ACAOfferOfCoverageZipCode_3.Enter += ACAOfferOfCoverageZipCode_Enter;
            this._ACAOfferOfCoverageZipCode_3.KeyDown += ACAOfferOfCoverageZipCode_KeyDown;
            this._ACAOfferOfCoverageZipCode_3.KeyPress += ACAOfferOfCoverageZipCode_KeyPress;
            this._ACAOfferOfCoverageZipCode_3.Leave += ACAOfferOfCoverageZipCode_Leave;
            // 
            // _ACAOfferOfCoverageZipCode_2
            // 
            this._ACAOfferOfCoverageZipCode_2.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverageZipCode_2.DataChanged = true;
            this._ACAOfferOfCoverageZipCode_2.DataField = "acaemp.zipcde";
            this._ACAOfferOfCoverageZipCode_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverageZipCode_2.HasChangeHistory = false;
            this._ACAOfferOfCoverageZipCode_2.HasSecurity = false;
            this._ACAOfferOfCoverageZipCode_2.HideCaret = false;
            this._ACAOfferOfCoverageZipCode_2.IsGridTextBox = false;
            this._ACAOfferOfCoverageZipCode_2.KillF7Default = false;
            this._ACAOfferOfCoverageZipCode_2.Location = new System.Drawing.Point(82, 140);
            this._ACAOfferOfCoverageZipCode_2.Name = "_ACAOfferOfCoverageZipCode_2";
            this._ACAOfferOfCoverageZipCode_2.SelectTextOnEnter = true;
            this._ACAOfferOfCoverageZipCode_2.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverageZipCode_2.SuppressMessages = false;
            this._ACAOfferOfCoverageZipCode_2.SuppressSelectOnFocus = false;
        }
    }
}
