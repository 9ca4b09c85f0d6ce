namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    partial class ReportWriter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.sTyleSheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.eXitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.selectObjectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.fontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cOlorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.calculatedFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupAndSortToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectionCriteriaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.reportNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBoxesOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.textToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.boxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutThisWondowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cmbPage = new System.Windows.Forms.ComboBox();
            this.btnFindForm = new System.Windows.Forms.Button();
            this.txtForm = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.cmbNewForm = new System.Windows.Forms.ComboBox();
            this.cmbTables = new System.Windows.Forms.ComboBox();
            this.txtReportTitle = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblTableDescription = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlLineProps = new System.Windows.Forms.Panel();
            this.up_downWidth = new System.Windows.Forms.NumericUpDown();
            this.cmbLineStyle = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblForeColor = new System.Windows.Forms.Label();
            this.lblMode = new System.Windows.Forms.Label();
            this.lblBackColor = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnProperties = new System.Windows.Forms.Button();
            this.btnInsertRow = new System.Windows.Forms.Button();
            this.btnDeleteRow = new System.Windows.Forms.Button();
            this.pnlRulerHolder = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pnlRuler = new System.Windows.Forms.Panel();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.CanvasRW1 = new ZalriRix.MasterBuilder.CodePort.Controls.CanvasRW();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlLineProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.up_downWidth)).BeginInit();
            this.pnlRulerHolder.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.modeToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(944, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.toolStripMenuItem1,
            this.printToolStripMenuItem,
            this.toolStripMenuItem8,
            this.sTyleSheetToolStripMenuItem,
            this.printFormatToolStripMenuItem,
            this.toolStripSeparator2,
            this.eXitToolStripMenuItem});
            this.fileToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.newToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.newToolStripMenuItem.Tag = "new";
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
            this.openToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.openToolStripMenuItem.Tag = "open";
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.saveToolStripMenuItem.Tag = "save";
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
            this.printToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.printToolStripMenuItem.Tag = "print";
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(149, 6);
            // 
            // sTyleSheetToolStripMenuItem
            // 
            this.sTyleSheetToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem});
            this.sTyleSheetToolStripMenuItem.Name = "sTyleSheetToolStripMenuItem";
            this.sTyleSheetToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.sTyleSheetToolStripMenuItem.Text = "S&tyle Sheet";
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            this.importToolStripMenuItem.Text = "&Import";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            this.exportToolStripMenuItem.Text = "&Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // printFormatToolStripMenuItem
            // 
            this.printFormatToolStripMenuItem.Name = "printFormatToolStripMenuItem";
            this.printFormatToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.printFormatToolStripMenuItem.Text = "Print &Format";
            this.printFormatToolStripMenuItem.Click += new System.EventHandler(this.printFormatToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // eXitToolStripMenuItem
            // 
            this.eXitToolStripMenuItem.Name = "eXitToolStripMenuItem";
            this.eXitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.eXitToolStripMenuItem.Tag = "Close";
            this.eXitToolStripMenuItem.Text = "E&xit";
            this.eXitToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuUndo,
            this.toolStripMenuItem4,
            this.selectObjectsToolStripMenuItem,
            this.toolStripSeparator1,
            this.fontToolStripMenuItem,
            this.cOlorToolStripMenuItem,
            this.alignLeftToolStripMenuItem,
            this.alignRightToolStripMenuItem,
            this.toolStripMenuItem2,
            this.calculatedFieldsToolStripMenuItem,
            this.groupAndSortToolStripMenuItem,
            this.selectionCriteriaToolStripMenuItem,
            this.toolStripMenuItem3,
            this.reportNotesToolStripMenuItem,
            this.checkBoxesOptionsToolStripMenuItem});
            this.editToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // mnuUndo
            // 
            this.mnuUndo.Name = "mnuUndo";
            this.mnuUndo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
            this.mnuUndo.Size = new System.Drawing.Size(187, 22);
            this.mnuUndo.Text = "&Undo";
            this.mnuUndo.Click += new System.EventHandler(this.mnuUndo_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(184, 6);
            // 
            // selectObjectsToolStripMenuItem
            // 
            this.selectObjectsToolStripMenuItem.Name = "selectObjectsToolStripMenuItem";
            this.selectObjectsToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.selectObjectsToolStripMenuItem.Tag = "Select Objects";
            this.selectObjectsToolStripMenuItem.Text = "&Select Objects";
            this.selectObjectsToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(184, 6);
            // 
            // fontToolStripMenuItem
            // 
            this.fontToolStripMenuItem.Name = "fontToolStripMenuItem";
            this.fontToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.fontToolStripMenuItem.Tag = "font";
            this.fontToolStripMenuItem.Text = "&Font";
            this.fontToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // cOlorToolStripMenuItem
            // 
            this.cOlorToolStripMenuItem.Name = "cOlorToolStripMenuItem";
            this.cOlorToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.cOlorToolStripMenuItem.Tag = "foreColor";
            this.cOlorToolStripMenuItem.Text = "C&olor";
            this.cOlorToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // alignLeftToolStripMenuItem
            // 
            this.alignLeftToolStripMenuItem.Name = "alignLeftToolStripMenuItem";
            this.alignLeftToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.alignLeftToolStripMenuItem.Tag = "align left";
            this.alignLeftToolStripMenuItem.Text = "Align &Left";
            this.alignLeftToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // alignRightToolStripMenuItem
            // 
            this.alignRightToolStripMenuItem.Name = "alignRightToolStripMenuItem";
            this.alignRightToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.alignRightToolStripMenuItem.Tag = "align right";
            this.alignRightToolStripMenuItem.Text = "Align &Right";
            this.alignRightToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(184, 6);
            // 
            // calculatedFieldsToolStripMenuItem
            // 
            this.calculatedFieldsToolStripMenuItem.Name = "calculatedFieldsToolStripMenuItem";
            this.calculatedFieldsToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.calculatedFieldsToolStripMenuItem.Tag = "calcs";
            this.calculatedFieldsToolStripMenuItem.Text = "&Calculated Fields...";
            this.calculatedFieldsToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // groupAndSortToolStripMenuItem
            // 
            this.groupAndSortToolStripMenuItem.Name = "groupAndSortToolStripMenuItem";
            this.groupAndSortToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.groupAndSortToolStripMenuItem.Tag = "sort";
            this.groupAndSortToolStripMenuItem.Text = "&Grouping/Sorting...";
            this.groupAndSortToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // selectionCriteriaToolStripMenuItem
            // 
            this.selectionCriteriaToolStripMenuItem.Name = "selectionCriteriaToolStripMenuItem";
            this.selectionCriteriaToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.selectionCriteriaToolStripMenuItem.Tag = "criteria";
            this.selectionCriteriaToolStripMenuItem.Text = "S&election Criteria...";
            this.selectionCriteriaToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(184, 6);
            // 
            // reportNotesToolStripMenuItem
            // 
            this.reportNotesToolStripMenuItem.Name = "reportNotesToolStripMenuItem";
            this.reportNotesToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.reportNotesToolStripMenuItem.Tag = "notes";
            this.reportNotesToolStripMenuItem.Text = "Report &Notes";
            this.reportNotesToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // checkBoxesOptionsToolStripMenuItem
            // 
            this.checkBoxesOptionsToolStripMenuItem.Name = "checkBoxesOptionsToolStripMenuItem";
            this.checkBoxesOptionsToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.checkBoxesOptionsToolStripMenuItem.Text = "Check &Boxes/Options";
            this.checkBoxesOptionsToolStripMenuItem.Click += new System.EventHandler(this.checkBoxesOptionsToolStripMenuItem_Click);
            // 
            // modeToolStripMenuItem
            // 
            this.modeToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.modeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fieldsToolStripMenuItem,
            this.toolStripMenuItem5,
            this.textToolStripMenuItem,
            this.lineToolStripMenuItem,
            this.boxToolStripMenuItem,
            this.pictureToolStripMenuItem});
            this.modeToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.modeToolStripMenuItem.Name = "modeToolStripMenuItem";
            this.modeToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.modeToolStripMenuItem.Text = "&Insert";
            // 
            // fieldsToolStripMenuItem
            // 
            this.fieldsToolStripMenuItem.Name = "fieldsToolStripMenuItem";
            this.fieldsToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.fieldsToolStripMenuItem.Tag = "insert";
            this.fieldsToolStripMenuItem.Text = "&Fields...";
            this.fieldsToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(110, 6);
            // 
            // textToolStripMenuItem
            // 
            this.textToolStripMenuItem.Name = "textToolStripMenuItem";
            this.textToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.textToolStripMenuItem.Tag = "Add Text";
            this.textToolStripMenuItem.Text = "&Text";
            this.textToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lineToolStripMenuItem
            // 
            this.lineToolStripMenuItem.Name = "lineToolStripMenuItem";
            this.lineToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.lineToolStripMenuItem.Tag = "Draw Line";
            this.lineToolStripMenuItem.Text = "&Line";
            this.lineToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // boxToolStripMenuItem
            // 
            this.boxToolStripMenuItem.Name = "boxToolStripMenuItem";
            this.boxToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.boxToolStripMenuItem.Tag = "Draw Box";
            this.boxToolStripMenuItem.Text = "&Box";
            this.boxToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // pictureToolStripMenuItem
            // 
            this.pictureToolStripMenuItem.Name = "pictureToolStripMenuItem";
            this.pictureToolStripMenuItem.Size = new System.Drawing.Size(113, 22);
            this.pictureToolStripMenuItem.Tag = "Insert Picture";
            this.pictureToolStripMenuItem.Text = "&Picture";
            this.pictureToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutThisWondowToolStripMenuItem});
            this.helpToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutThisWondowToolStripMenuItem
            // 
            this.aboutThisWondowToolStripMenuItem.Name = "aboutThisWondowToolStripMenuItem";
            this.aboutThisWondowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.aboutThisWondowToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
            this.aboutThisWondowToolStripMenuItem.Text = "&About this Window";
            this.aboutThisWondowToolStripMenuItem.Click += new System.EventHandler(this.aboutThisWondowToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.cmbPage);
            this.panel1.Controls.Add(this.btnFindForm);
            this.panel1.Controls.Add(this.txtForm);
            this.panel1.Controls.Add(this.cmbNewForm);
            this.panel1.Controls.Add(this.cmbTables);
            this.panel1.Controls.Add(this.txtReportTitle);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lblTableDescription);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 51);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(944, 62);
            this.panel1.TabIndex = 0;
            // 
            // cmbPage
            // 
            this.cmbPage.FormattingEnabled = true;
            this.cmbPage.Items.AddRange(new object[] {
            "Automatic",
            "On Detail",
            "On Group1",
            "On Group2",
            "On Group3"});
            this.cmbPage.Location = new System.Drawing.Point(649, 34);
            this.cmbPage.Name = "cmbPage";
            this.cmbPage.Size = new System.Drawing.Size(96, 23);
            this.cmbPage.TabIndex = 10;
            this.cmbPage.Text = "Automatic";
            this.cmbPage.SelectedIndexChanged += new System.EventHandler(this.cmbPage_SelectedIndexChanged);
            // 
            // btnFindForm
            // 
            this.btnFindForm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnFindForm.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnFindForm.FlatAppearance.BorderSize = 0;
            this.btnFindForm.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.btnFindForm.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.btnFindForm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFindForm.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this.btnFindForm.Location = new System.Drawing.Point(745, 8);
            this.btnFindForm.Name = "btnFindForm";
            this.btnFindForm.Size = new System.Drawing.Size(20, 23);
            this.btnFindForm.TabIndex = 51;
            this.btnFindForm.TabStop = false;
            this.btnFindForm.UseVisualStyleBackColor = true;
            this.btnFindForm.Click += new System.EventHandler(this.btnFindForm_Click);
            // 
            // txtForm
            // 
            this.txtForm.DataChanged = false;
            this.txtForm.DataField = "";
            this.txtForm.HasChangeHistory = false;
            this.txtForm.HideCaret = false;
            this.txtForm.IsGridTextBox = false;
            this.txtForm.KillF7Default = false;
            this.txtForm.Location = new System.Drawing.Point(475, 8);
            this.txtForm.Name = "txtForm";
            this.txtForm.SelectTextOnEnter = true;
            this.txtForm.Size = new System.Drawing.Size(270, 23);
            this.txtForm.SuppressMessages = false;
            this.txtForm.SuppressSelectOnFocus = false;
            this.txtForm.TabIndex = 3;
            this.txtForm.UnderlineColor = System.Drawing.Color.Red;
            this.txtForm.TextChanged += new System.EventHandler(this.txtForm_TextChanged);
            this.txtForm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtForm_KeyDown);
            // 
            // cmbNewForm
            // 
            this.cmbNewForm.FormattingEnabled = true;
            this.cmbNewForm.Items.AddRange(new object[] {
            "Automatic",
            "On Detail",
            "On Group1",
            "On Group2",
            "On Group3"});
            this.cmbNewForm.Location = new System.Drawing.Point(475, 34);
            this.cmbNewForm.Name = "cmbNewForm";
            this.cmbNewForm.Size = new System.Drawing.Size(96, 23);
            this.cmbNewForm.TabIndex = 8;
            this.cmbNewForm.Text = "Automatic";
            this.cmbNewForm.SelectedIndexChanged += new System.EventHandler(this.cmbNewForm_SelectedIndexChanged);
            // 
            // cmbTables
            // 
            this.cmbTables.FormattingEnabled = true;
            this.cmbTables.Location = new System.Drawing.Point(106, 34);
            this.cmbTables.Name = "cmbTables";
            this.cmbTables.Size = new System.Drawing.Size(270, 23);
            this.cmbTables.TabIndex = 5;
            this.cmbTables.SelectedIndexChanged += new System.EventHandler(this.cmbTables_SelectedIndexChanged);
            // 
            // txtReportTitle
            // 
            this.txtReportTitle.DataChanged = false;
            this.txtReportTitle.DataField = "";
            this.txtReportTitle.HasChangeHistory = false;
            this.txtReportTitle.HideCaret = false;
            this.txtReportTitle.IsGridTextBox = false;
            this.txtReportTitle.KillF7Default = false;
            this.txtReportTitle.Location = new System.Drawing.Point(106, 8);
            this.txtReportTitle.Name = "txtReportTitle";
            this.txtReportTitle.SelectTextOnEnter = true;
            this.txtReportTitle.Size = new System.Drawing.Size(270, 23);
            this.txtReportTitle.SuppressMessages = false;
            this.txtReportTitle.SuppressSelectOnFocus = false;
            this.txtReportTitle.TabIndex = 1;
            this.txtReportTitle.UnderlineColor = System.Drawing.Color.Red;
            this.txtReportTitle.TextChanged += new System.EventHandler(this.txtReportTitle_TextChanged);
            this.txtReportTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtReportTitle_KeyDown);
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label6.Location = new System.Drawing.Point(576, 38);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 18);
            this.label6.TabIndex = 9;
            this.label6.Text = "New Page";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label5.Location = new System.Drawing.Point(390, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 18);
            this.label5.TabIndex = 7;
            this.label5.Text = "New Form";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label4.Location = new System.Drawing.Point(385, 11);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 18);
            this.label4.TabIndex = 2;
            this.label4.Text = "Report Form";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label3.Location = new System.Drawing.Point(7, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 18);
            this.label3.TabIndex = 4;
            this.label3.Text = "Primary Table";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Location = new System.Drawing.Point(9, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 18);
            this.label2.TabIndex = 0;
            this.label2.Text = "Report Title";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblTableDescription
            // 
            this.lblTableDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTableDescription.Location = new System.Drawing.Point(106, 34);
            this.lblTableDescription.Name = "lblTableDescription";
            this.lblTableDescription.Size = new System.Drawing.Size(270, 22);
            this.lblTableDescription.TabIndex = 6;
            this.lblTableDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTableDescription.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panel2.Controls.Add(this.pnlLineProps);
            this.panel2.Controls.Add(this.lblForeColor);
            this.panel2.Controls.Add(this.lblMode);
            this.panel2.Controls.Add(this.lblBackColor);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 587);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(944, 28);
            this.panel2.TabIndex = 26;
            // 
            // pnlLineProps
            // 
            this.pnlLineProps.Controls.Add(this.up_downWidth);
            this.pnlLineProps.Controls.Add(this.cmbLineStyle);
            this.pnlLineProps.Controls.Add(this.label1);
            this.pnlLineProps.Location = new System.Drawing.Point(144, 5);
            this.pnlLineProps.Name = "pnlLineProps";
            this.pnlLineProps.Size = new System.Drawing.Size(214, 24);
            this.pnlLineProps.TabIndex = 9;
            this.pnlLineProps.Visible = false;
            // 
            // up_downWidth
            // 
            this.up_downWidth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.up_downWidth.Location = new System.Drawing.Point(75, 1);
            this.up_downWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.up_downWidth.Name = "up_downWidth";
            this.up_downWidth.Size = new System.Drawing.Size(42, 23);
            this.up_downWidth.TabIndex = 29;
            this.up_downWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.up_downWidth.ValueChanged += new System.EventHandler(this.up_downWidth_ValueChanged);
            // 
            // cmbLineStyle
            // 
            this.cmbLineStyle.FormattingEnabled = true;
            this.cmbLineStyle.Items.AddRange(new object[] {
            "Solid",
            "Dash",
            "Dot",
            "Dot-Dash"});
            this.cmbLineStyle.Location = new System.Drawing.Point(120, 1);
            this.cmbLineStyle.Name = "cmbLineStyle";
            this.cmbLineStyle.Size = new System.Drawing.Size(81, 23);
            this.cmbLineStyle.TabIndex = 12;
            this.cmbLineStyle.Text = "Solid";
            this.cmbLineStyle.SelectedIndexChanged += new System.EventHandler(this.cmbLineStyle_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(6, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Line width";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblForeColor
            // 
            this.lblForeColor.BackColor = System.Drawing.Color.Black;
            this.lblForeColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblForeColor.Location = new System.Drawing.Point(108, 6);
            this.lblForeColor.Name = "lblForeColor";
            this.lblForeColor.Size = new System.Drawing.Size(14, 14);
            this.lblForeColor.TabIndex = 6;
            this.lblForeColor.Tag = "foreColor";
            this.toolTip1.SetToolTip(this.lblForeColor, "Click here to change the drawing color");
            this.lblForeColor.Click += new System.EventHandler(this.OnColorLabelClick);
            // 
            // lblMode
            // 
            this.lblMode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMode.Location = new System.Drawing.Point(0, 6);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(93, 21);
            this.lblMode.TabIndex = 8;
            this.lblMode.Text = "Add Text";
            this.lblMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblBackColor
            // 
            this.lblBackColor.BackColor = System.Drawing.Color.White;
            this.lblBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBackColor.Location = new System.Drawing.Point(116, 13);
            this.lblBackColor.Name = "lblBackColor";
            this.lblBackColor.Size = new System.Drawing.Size(14, 14);
            this.lblBackColor.TabIndex = 7;
            this.lblBackColor.Tag = "backColor";
            this.toolTip1.SetToolTip(this.lblBackColor, "Click here to change the background color");
            this.lblBackColor.Click += new System.EventHandler(this.OnColorLabelClick);
            // 
            // btnProperties
            // 
            this.btnProperties.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
            this.btnProperties.FlatAppearance.BorderSize = 0;
            this.btnProperties.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnProperties.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnProperties.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProperties.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Properties;
            this.btnProperties.Location = new System.Drawing.Point(0, -1);
            this.btnProperties.Name = "btnProperties";
            this.btnProperties.Size = new System.Drawing.Size(28, 22);
            this.btnProperties.TabIndex = 11;
            this.toolTip1.SetToolTip(this.btnProperties, "Edit properties for the selected row");
            this.btnProperties.UseVisualStyleBackColor = true;
            this.btnProperties.Click += new System.EventHandler(this.btnProperties_Click);
            // 
            // btnInsertRow
            // 
            this.btnInsertRow.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
            this.btnInsertRow.FlatAppearance.BorderSize = 0;
            this.btnInsertRow.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnInsertRow.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnInsertRow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInsertRow.Image = global::ZalriRix.MasterBuilder.Properties.Resources.InsertField;
            this.btnInsertRow.Location = new System.Drawing.Point(28, -1);
            this.btnInsertRow.Name = "btnInsertRow";
            this.btnInsertRow.Size = new System.Drawing.Size(28, 22);
            this.btnInsertRow.TabIndex = 12;
            this.toolTip1.SetToolTip(this.btnInsertRow, "Insert a row above the selected row");
            this.btnInsertRow.UseVisualStyleBackColor = true;
            this.btnInsertRow.Click += new System.EventHandler(this.btnInsertRow_Click);
            // 
            // btnDeleteRow
            // 
            this.btnDeleteRow.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlText;
            this.btnDeleteRow.FlatAppearance.BorderSize = 0;
            this.btnDeleteRow.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnDeleteRow.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnDeleteRow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDeleteRow.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Delete2;
            this.btnDeleteRow.Location = new System.Drawing.Point(56, -1);
            this.btnDeleteRow.Name = "btnDeleteRow";
            this.btnDeleteRow.Size = new System.Drawing.Size(28, 22);
            this.btnDeleteRow.TabIndex = 13;
            this.toolTip1.SetToolTip(this.btnDeleteRow, "Delete the selected row");
            this.btnDeleteRow.UseVisualStyleBackColor = true;
            this.btnDeleteRow.Click += new System.EventHandler(this.btnDeleteRow_Click);
            // 
            // pnlRulerHolder
            // 
            this.pnlRulerHolder.BackColor = System.Drawing.SystemColors.Control;
            this.pnlRulerHolder.Controls.Add(this.panel4);
            this.pnlRulerHolder.Controls.Add(this.pnlRuler);
            this.pnlRulerHolder.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRulerHolder.Location = new System.Drawing.Point(0, 113);
            this.pnlRulerHolder.Name = "pnlRulerHolder";
            this.pnlRulerHolder.Size = new System.Drawing.Size(944, 23);
            this.pnlRulerHolder.TabIndex = 28;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Silver;
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.btnProperties);
            this.panel4.Controls.Add(this.btnInsertRow);
            this.panel4.Controls.Add(this.btnDeleteRow);
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(106, 24);
            this.panel4.TabIndex = 0;
            // 
            // pnlRuler
            // 
            this.pnlRuler.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRuler.BackColor = System.Drawing.Color.White;
            this.pnlRuler.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRuler.Location = new System.Drawing.Point(106, 0);
            this.pnlRuler.Name = "pnlRuler";
            this.pnlRuler.Size = new System.Drawing.Size(838, 23);
            this.pnlRuler.TabIndex = 1;
            this.pnlRuler.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlRuler_Paint);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar1.Location = new System.Drawing.Point(0, 569);
            this.hScrollBar1.Maximum = 1800;
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(944, 17);
            this.hScrollBar1.TabIndex = 29;
            this.hScrollBar1.ValueChanged += new System.EventHandler(this.hScrollBar1_ValueChanged);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar1.Location = new System.Drawing.Point(926, 138);
            this.vScrollBar1.Maximum = 85;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 428);
            this.vScrollBar1.TabIndex = 30;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.vScrollBar1_ValueChanged);
            // 
            // CanvasRW1
            // 
            this.CanvasRW1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CanvasRW1.BackColor = System.Drawing.Color.Gainsboro;
            this.CanvasRW1.Changes = false;
            this.CanvasRW1.DrawMode = ZalriRix.MasterBuilder.CodePort.Controls.Canvas.eDrawMode.Text;
            this.CanvasRW1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CanvasRW1.HScrollValue = 0;
            this.CanvasRW1.IsScroll = false;
            this.CanvasRW1.LineWidth = 0;
            this.CanvasRW1.Location = new System.Drawing.Point(0, 136);
            this.CanvasRW1.Name = "CanvasRW1";
            this.CanvasRW1.PageBackColor = System.Drawing.Color.White;
            this.CanvasRW1.PageForeColor = System.Drawing.Color.Black;
            this.CanvasRW1.PrimaryTable = null;
            this.CanvasRW1.Size = new System.Drawing.Size(922, 430);
            this.CanvasRW1.TabIndex = 31;
            this.CanvasRW1.VScrollValue = 0;
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(944, 27);
            this.mbToolBar1.TabIndex = 32;
            this.mbToolBar1.TabStop = false;
            // 
            // ReportWriter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(944, 615);
            this.Controls.Add(this.CanvasRW1);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.pnlRulerHolder);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpContextID = 6501;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.MinimumSize = new System.Drawing.Size(800, 340);
            this.Name = "ReportWriter";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "13-3 Report Writer";
            this.Activated += new System.EventHandler(this.ReportWriter_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReportWriter_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ReportWriter_FormClosed);
            this.Load += new System.EventHandler(this.ReportWriter_Load);
            this.Shown += new System.EventHandler(this.ReportWriter_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReportWriter_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ReportWriter_KeyUp);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.ReportWriter_MouseWheel);
            this.Resize += new System.EventHandler(this.ReportWriter_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.pnlLineProps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.up_downWidth)).EndInit();
            this.pnlRulerHolder.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fontToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cOlorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignLeftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignRightToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem calculatedFieldsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem boxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pictureToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutThisWondowToolStripMenuItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pnlLineProps;
        private System.Windows.Forms.ComboBox cmbLineStyle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblForeColor;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.Label lblBackColor;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripMenuItem sTyleSheetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printFormatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkBoxesOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem reportNotesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem mnuUndo;
        private System.Windows.Forms.ComboBox cmbPage;
        private System.Windows.Forms.Button btnFindForm;
        private System.Windows.Forms.ComboBox cmbNewForm;
        public System.Windows.Forms.ComboBox cmbTables;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.Label lblTableDescription;
        private System.Windows.Forms.ToolTip toolTip1;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtForm;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtReportTitle;
        private System.Windows.Forms.Panel pnlRulerHolder;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.Panel panel4;
        private ZalriRix.MasterBuilder.CodePort.Controls.CanvasRW CanvasRW1;
        private System.Windows.Forms.Panel pnlRuler;
        private System.Windows.Forms.Button btnProperties;
        private System.Windows.Forms.Button btnInsertRow;
        private System.Windows.Forms.Button btnDeleteRow;
        private System.Windows.Forms.ToolStripMenuItem selectObjectsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem groupAndSortToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectionCriteriaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fieldsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eXitToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
        private System.Windows.Forms.NumericUpDown up_downWidth;
    }
}
