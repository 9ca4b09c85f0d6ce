namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    partial class FormDesigner
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        private System.Windows.Forms.ToolStripMenuItem spellCheckToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem undoDeleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem boxToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dEtailToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewPageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pageFormatToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem addPageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removePageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertPageToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem copyPageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pastePageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutThisWondowToolStripMenuItem;
        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.Panel Frame1;
        private System.Windows.Forms.Button btnFirstPage;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnLast;
        private System.Windows.Forms.Label lblForeColor;
        private System.Windows.Forms.Label lblBackColor;
        private System.Windows.Forms.Label lblPages;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.Panel pnlLineProps;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbLineStyle;
        private System.Windows.Forms.Label lblRuleSpace;
        private System.Windows.Forms.Panel pnlRuleSpace;
        private System.Windows.Forms.ToolTip toolTip1;
        private ZalriRix.MasterBuilder.CodePort.Controls.FormDesignPage formDesignPage1;
        private System.Windows.Forms.HScrollBar hScroll;
        private System.Windows.Forms.VScrollBar vScroll;
        private System.Windows.Forms.ToolStripMenuItem selectObjectsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem fieldsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem pictureToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        public CodePort.Controls.MBToolBar mbToolBar1;
        private System.Windows.Forms.NumericUpDown up_downWidth;
        private System.Windows.Forms.NumericUpDown up_downRuleSpace;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;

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
            ZalriRix.MasterBuilder.CodePort.Controls.Page page1 = new ZalriRix.MasterBuilder.CodePort.Controls.Page();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDesigner));
            this.formDesignPage1 = new ZalriRix.MasterBuilder.CodePort.Controls.FormDesignPage();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoDeleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.selectObjectsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.fontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cOlorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.calculatedFieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.spellCheckToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fieldsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.textToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.boxToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dEtailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.pictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pageFormatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.addPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.copyPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pastePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.viewPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutThisWondowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.hScroll = new System.Windows.Forms.HScrollBar();
            this.pnlLineProps = new System.Windows.Forms.Panel();
            this.up_downWidth = new System.Windows.Forms.NumericUpDown();
            this.pnlRuleSpace = new System.Windows.Forms.Panel();
            this.lblRuleSpace = new System.Windows.Forms.Label();
            this.up_downRuleSpace = new System.Windows.Forms.NumericUpDown();
            this.cmbLineStyle = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblForeColor = new System.Windows.Forms.Label();
            this.lblMode = new System.Windows.Forms.Label();
            this.Frame1 = new System.Windows.Forms.Panel();
            this.btnLast = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnFirstPage = new System.Windows.Forms.Button();
            this.lblPages = new System.Windows.Forms.Label();
            this.lblBackColor = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.vScroll = new System.Windows.Forms.VScrollBar();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.menuStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlLineProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.up_downWidth)).BeginInit();
            this.pnlRuleSpace.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.up_downRuleSpace)).BeginInit();
            this.Frame1.SuspendLayout();
            this.SuspendLayout();
            // 
            // formDesignPage1
            // 
            this.formDesignPage1.BackColor = System.Drawing.Color.White;
            this.formDesignPage1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.formDesignPage1.Changes = false;
            this.formDesignPage1.DrawMode = ZalriRix.MasterBuilder.CodePort.Controls.Canvas.eDrawMode.Text;
            this.formDesignPage1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            page1.Height = 1056F;
            page1.IsGridOn = false;
            page1.MarginBottom = 48F;
            page1.MarginLeft = 48F;
            page1.MarginRight = 48F;
            page1.MarginTop = 48F;
            page1.SnapPosition = "0/16";
            page1.Width = 816F;
            this.formDesignPage1.FormPage = page1;
            this.formDesignPage1.HScrollValue = 0;
            this.formDesignPage1.LineWidth = 0;
            this.formDesignPage1.Location = new System.Drawing.Point(-1, 52);
            this.formDesignPage1.Name = "formDesignPage1";
            this.formDesignPage1.PageBackColor = System.Drawing.Color.White;
            this.formDesignPage1.PageForeColor = System.Drawing.Color.Black;
            this.formDesignPage1.PageNumber = 1;
            this.formDesignPage1.PageObjects = ((System.Collections.Generic.List<ZalriRix.ReportManager.PageObject>)(resources.GetObject("formDesignPage1.PageObjects")));
            this.formDesignPage1.RuleSpace = 0;
            this.formDesignPage1.Size = new System.Drawing.Size(816, 1056);
            this.formDesignPage1.TabIndex = 25;
            this.formDesignPage1.VScrollValue = 0;
            this.formDesignPage1.MouseWheeled += new ZalriRix.MasterBuilder.CodePort.Controls.MouseWheeledEventHandler(this.formDesignPage1_MouseWheeled);
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.modeToolStripMenuItem,
            this.pageToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(846, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.MenuDeactivate += new System.EventHandler(this.menuStrip1_MenuDeactivate);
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
            this.toolStripSeparator4,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.newToolStripMenuItem.Tag = "new";
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.openToolStripMenuItem.Tag = "open";
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.saveToolStripMenuItem.Tag = "save";
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(143, 6);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.printToolStripMenuItem.Tag = "print";
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(143, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoDeleteToolStripMenuItem,
            this.toolStripMenuItem4,
            this.selectObjectsToolStripMenuItem,
            this.toolStripSeparator1,
            this.fontToolStripMenuItem,
            this.cOlorToolStripMenuItem,
            this.alignLeftToolStripMenuItem,
            this.alignRightToolStripMenuItem,
            this.toolStripMenuItem2,
            this.calculatedFieldsToolStripMenuItem,
            this.toolStripMenuItem3,
            this.spellCheckToolStripMenuItem});
            this.editToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // undoDeleteToolStripMenuItem
            // 
            this.undoDeleteToolStripMenuItem.Name = "undoDeleteToolStripMenuItem";
            this.undoDeleteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.undoDeleteToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.undoDeleteToolStripMenuItem.Tag = "undo";
            this.undoDeleteToolStripMenuItem.Text = "&Undo";
            this.undoDeleteToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(169, 6);
            // 
            // selectObjectsToolStripMenuItem
            // 
            this.selectObjectsToolStripMenuItem.Name = "selectObjectsToolStripMenuItem";
            this.selectObjectsToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.selectObjectsToolStripMenuItem.Tag = "Select Objects";
            this.selectObjectsToolStripMenuItem.Text = "&Select Objects";
            this.selectObjectsToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(169, 6);
            // 
            // fontToolStripMenuItem
            // 
            this.fontToolStripMenuItem.Name = "fontToolStripMenuItem";
            this.fontToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.fontToolStripMenuItem.Tag = "font";
            this.fontToolStripMenuItem.Text = "&Font";
            this.fontToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // cOlorToolStripMenuItem
            // 
            this.cOlorToolStripMenuItem.Name = "cOlorToolStripMenuItem";
            this.cOlorToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.cOlorToolStripMenuItem.Tag = "foreColor";
            this.cOlorToolStripMenuItem.Text = "C&olor";
            this.cOlorToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // alignLeftToolStripMenuItem
            // 
            this.alignLeftToolStripMenuItem.Name = "alignLeftToolStripMenuItem";
            this.alignLeftToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.alignLeftToolStripMenuItem.Tag = "alignLeft";
            this.alignLeftToolStripMenuItem.Text = "Align &Left";
            this.alignLeftToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // alignRightToolStripMenuItem
            // 
            this.alignRightToolStripMenuItem.Name = "alignRightToolStripMenuItem";
            this.alignRightToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.alignRightToolStripMenuItem.Tag = "alignRight";
            this.alignRightToolStripMenuItem.Text = "Align &Right";
            this.alignRightToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(169, 6);
            // 
            // calculatedFieldsToolStripMenuItem
            // 
            this.calculatedFieldsToolStripMenuItem.Name = "calculatedFieldsToolStripMenuItem";
            this.calculatedFieldsToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.calculatedFieldsToolStripMenuItem.Tag = "calcs";
            this.calculatedFieldsToolStripMenuItem.Text = "&Calculated Fields...";
            this.calculatedFieldsToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(169, 6);
            // 
            // spellCheckToolStripMenuItem
            // 
            this.spellCheckToolStripMenuItem.Name = "spellCheckToolStripMenuItem";
            this.spellCheckToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.spellCheckToolStripMenuItem.Tag = "spellcheck";
            this.spellCheckToolStripMenuItem.Text = "S&pell Check";
            this.spellCheckToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // modeToolStripMenuItem
            // 
            this.modeToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.modeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fieldsToolStripMenuItem,
            this.toolStripSeparator3,
            this.textToolStripMenuItem,
            this.lineToolStripMenuItem,
            this.boxToolStripMenuItem,
            this.dEtailToolStripMenuItem,
            this.toolStripSeparator2,
            this.pictureToolStripMenuItem});
            this.modeToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.modeToolStripMenuItem.Name = "modeToolStripMenuItem";
            this.modeToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.modeToolStripMenuItem.Text = "&Insert";
            // 
            // fieldsToolStripMenuItem
            // 
            this.fieldsToolStripMenuItem.Name = "fieldsToolStripMenuItem";
            this.fieldsToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.fieldsToolStripMenuItem.Tag = "insert";
            this.fieldsToolStripMenuItem.Text = "&Fields...";
            this.fieldsToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(128, 6);
            // 
            // textToolStripMenuItem
            // 
            this.textToolStripMenuItem.Name = "textToolStripMenuItem";
            this.textToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.textToolStripMenuItem.Tag = "Add Text";
            this.textToolStripMenuItem.Text = "&Text";
            this.textToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // lineToolStripMenuItem
            // 
            this.lineToolStripMenuItem.Name = "lineToolStripMenuItem";
            this.lineToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.lineToolStripMenuItem.Tag = "Draw Line";
            this.lineToolStripMenuItem.Text = "&Line";
            this.lineToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // boxToolStripMenuItem
            // 
            this.boxToolStripMenuItem.Name = "boxToolStripMenuItem";
            this.boxToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.boxToolStripMenuItem.Tag = "Draw Box";
            this.boxToolStripMenuItem.Text = "&Box";
            this.boxToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // dEtailToolStripMenuItem
            // 
            this.dEtailToolStripMenuItem.Name = "dEtailToolStripMenuItem";
            this.dEtailToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.dEtailToolStripMenuItem.Tag = "Detail Area";
            this.dEtailToolStripMenuItem.Text = "&Detail Area";
            this.dEtailToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(128, 6);
            // 
            // pictureToolStripMenuItem
            // 
            this.pictureToolStripMenuItem.Name = "pictureToolStripMenuItem";
            this.pictureToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.pictureToolStripMenuItem.Tag = "insert picture";
            this.pictureToolStripMenuItem.Text = "&Picture";
            this.pictureToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // pageToolStripMenuItem
            // 
            this.pageToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.pageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pageFormatToolStripMenuItem,
            this.toolStripMenuItem6,
            this.addPageToolStripMenuItem,
            this.removePageToolStripMenuItem,
            this.insertPageToolStripMenuItem,
            this.toolStripMenuItem7,
            this.copyPageToolStripMenuItem,
            this.pastePageToolStripMenuItem,
            this.toolStripSeparator5,
            this.viewPageToolStripMenuItem});
            this.pageToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pageToolStripMenuItem.Name = "pageToolStripMenuItem";
            this.pageToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.pageToolStripMenuItem.Text = "&Pages";
            // 
            // pageFormatToolStripMenuItem
            // 
            this.pageFormatToolStripMenuItem.Name = "pageFormatToolStripMenuItem";
            this.pageFormatToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.pageFormatToolStripMenuItem.Tag = "format";
            this.pageFormatToolStripMenuItem.Text = "Page &Format";
            this.pageFormatToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(143, 6);
            // 
            // addPageToolStripMenuItem
            // 
            this.addPageToolStripMenuItem.Name = "addPageToolStripMenuItem";
            this.addPageToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.addPageToolStripMenuItem.Tag = "add page";
            this.addPageToolStripMenuItem.Text = "&Add Page";
            this.addPageToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // removePageToolStripMenuItem
            // 
            this.removePageToolStripMenuItem.Name = "removePageToolStripMenuItem";
            this.removePageToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.removePageToolStripMenuItem.Tag = "remove page";
            this.removePageToolStripMenuItem.Text = "&Remove Page";
            this.removePageToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // insertPageToolStripMenuItem
            // 
            this.insertPageToolStripMenuItem.Name = "insertPageToolStripMenuItem";
            this.insertPageToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.insertPageToolStripMenuItem.Tag = "insert page";
            this.insertPageToolStripMenuItem.Text = "&Insert Page";
            this.insertPageToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(143, 6);
            // 
            // copyPageToolStripMenuItem
            // 
            this.copyPageToolStripMenuItem.Name = "copyPageToolStripMenuItem";
            this.copyPageToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.copyPageToolStripMenuItem.Tag = "copy page";
            this.copyPageToolStripMenuItem.Text = "&Copy Page";
            this.copyPageToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // pastePageToolStripMenuItem
            // 
            this.pastePageToolStripMenuItem.Name = "pastePageToolStripMenuItem";
            this.pastePageToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.pastePageToolStripMenuItem.Tag = "paste page";
            this.pastePageToolStripMenuItem.Text = "&Paste Page";
            this.pastePageToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(143, 6);
            // 
            // viewPageToolStripMenuItem
            // 
            this.viewPageToolStripMenuItem.Name = "viewPageToolStripMenuItem";
            this.viewPageToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.viewPageToolStripMenuItem.Tag = "Preview";
            this.viewPageToolStripMenuItem.Text = "&View Page";
            this.viewPageToolStripMenuItem.Click += new System.EventHandler(this.OnMenuClick);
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
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panel2.Controls.Add(this.hScroll);
            this.panel2.Controls.Add(this.pnlLineProps);
            this.panel2.Controls.Add(this.lblForeColor);
            this.panel2.Controls.Add(this.lblMode);
            this.panel2.Controls.Add(this.Frame1);
            this.panel2.Controls.Add(this.lblBackColor);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 509);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(846, 28);
            this.panel2.TabIndex = 22;
            // 
            // hScroll
            // 
            this.hScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScroll.Location = new System.Drawing.Point(557, 5);
            this.hScroll.Name = "hScroll";
            this.hScroll.Size = new System.Drawing.Size(286, 23);
            this.hScroll.TabIndex = 10;
            this.hScroll.ValueChanged += new System.EventHandler(this.hScroll_ValueChanged);
            // 
            // pnlLineProps
            // 
            this.pnlLineProps.Controls.Add(this.up_downWidth);
            this.pnlLineProps.Controls.Add(this.pnlRuleSpace);
            this.pnlLineProps.Controls.Add(this.cmbLineStyle);
            this.pnlLineProps.Controls.Add(this.label1);
            this.pnlLineProps.Location = new System.Drawing.Point(330, 5);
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
            this.up_downWidth.TabIndex = 28;
            this.up_downWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.up_downWidth.ValueChanged += new System.EventHandler(this.up_downWidth_ValueChanged);
            // 
            // pnlRuleSpace
            // 
            this.pnlRuleSpace.Controls.Add(this.lblRuleSpace);
            this.pnlRuleSpace.Controls.Add(this.up_downRuleSpace);
            this.pnlRuleSpace.Location = new System.Drawing.Point(204, 0);
            this.pnlRuleSpace.Name = "pnlRuleSpace";
            this.pnlRuleSpace.Size = new System.Drawing.Size(128, 28);
            this.pnlRuleSpace.TabIndex = 25;
            this.pnlRuleSpace.Visible = false;
            // 
            // lblRuleSpace
            // 
            this.lblRuleSpace.Location = new System.Drawing.Point(3, 3);
            this.lblRuleSpace.Name = "lblRuleSpace";
            this.lblRuleSpace.Size = new System.Drawing.Size(73, 18);
            this.lblRuleSpace.TabIndex = 13;
            this.lblRuleSpace.Text = "Rule space";
            this.lblRuleSpace.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // up_downRuleSpace
            // 
            this.up_downRuleSpace.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.up_downRuleSpace.Increment = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.up_downRuleSpace.Location = new System.Drawing.Point(78, 1);
            this.up_downRuleSpace.Maximum = new decimal(new int[] {
            990,
            0,
            0,
            0});
            this.up_downRuleSpace.Name = "up_downRuleSpace";
            this.up_downRuleSpace.Size = new System.Drawing.Size(44, 23);
            this.up_downRuleSpace.TabIndex = 29;
            this.up_downRuleSpace.ValueChanged += new System.EventHandler(this.up_downRuleSpace_ValueChanged);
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
            this.lblForeColor.Location = new System.Drawing.Point(296, 6);
            this.lblForeColor.Name = "lblForeColor";
            this.lblForeColor.Size = new System.Drawing.Size(14, 14);
            this.lblForeColor.TabIndex = 6;
            this.lblForeColor.Tag = "foreColor";
            this.toolTip1.SetToolTip(this.lblForeColor, "Click here to change the drawing color");
            this.lblForeColor.Click += new System.EventHandler(this.OnColorLabelClick);
            // 
            // lblMode
            // 
            this.lblMode.BackColor = System.Drawing.SystemColors.MenuBar;
            this.lblMode.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblMode.Location = new System.Drawing.Point(191, 6);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(93, 21);
            this.lblMode.TabIndex = 8;
            this.lblMode.Text = "Add Text";
            this.lblMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Frame1
            // 
            this.Frame1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.Frame1.Controls.Add(this.btnLast);
            this.Frame1.Controls.Add(this.btnNext);
            this.Frame1.Controls.Add(this.btnPrevious);
            this.Frame1.Controls.Add(this.btnFirstPage);
            this.Frame1.Controls.Add(this.lblPages);
            this.Frame1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(0, 5);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(181, 25);
            this.Frame1.TabIndex = 4;
            this.Frame1.Text = "Frame1";
            // 
            // btnLast
            // 
            this.btnLast.BackColor = System.Drawing.SystemColors.MenuBar;
            this.btnLast.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnLast.FlatAppearance.BorderColor = System.Drawing.SystemColors.MenuBar;
            this.btnLast.FlatAppearance.BorderSize = 0;
            this.btnLast.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnLast.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnLast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLast.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnLast.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Last;
            this.btnLast.Location = new System.Drawing.Point(153, 0);
            this.btnLast.Name = "btnLast";
            this.btnLast.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnLast.Size = new System.Drawing.Size(21, 23);
            this.btnLast.TabIndex = 4;
            this.btnLast.TabStop = false;
            this.btnLast.Tag = ">|";
            this.btnLast.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnLast.UseVisualStyleBackColor = false;
            this.btnLast.Click += new System.EventHandler(this.OnDataControlClick);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.SystemColors.MenuBar;
            this.btnNext.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnNext.FlatAppearance.BorderColor = System.Drawing.SystemColors.MenuBar;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnNext.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.Location = new System.Drawing.Point(132, 0);
            this.btnNext.Name = "btnNext";
            this.btnNext.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnNext.Size = new System.Drawing.Size(21, 23);
            this.btnNext.TabIndex = 5;
            this.btnNext.TabStop = false;
            this.btnNext.Tag = ">";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.OnDataControlClick);
            // 
            // btnPrevious
            // 
            this.btnPrevious.BackColor = System.Drawing.SystemColors.MenuBar;
            this.btnPrevious.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnPrevious.FlatAppearance.BorderColor = System.Drawing.SystemColors.MenuBar;
            this.btnPrevious.FlatAppearance.BorderSize = 0;
            this.btnPrevious.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnPrevious.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrevious.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnPrevious.Image = ((System.Drawing.Image)(resources.GetObject("btnPrevious.Image")));
            this.btnPrevious.Location = new System.Drawing.Point(21, 0);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnPrevious.Size = new System.Drawing.Size(21, 23);
            this.btnPrevious.TabIndex = 6;
            this.btnPrevious.TabStop = false;
            this.btnPrevious.Tag = "<";
            this.btnPrevious.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnPrevious.UseVisualStyleBackColor = false;
            this.btnPrevious.Click += new System.EventHandler(this.OnDataControlClick);
            // 
            // btnFirstPage
            // 
            this.btnFirstPage.BackColor = System.Drawing.SystemColors.MenuBar;
            this.btnFirstPage.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnFirstPage.FlatAppearance.BorderColor = System.Drawing.SystemColors.MenuBar;
            this.btnFirstPage.FlatAppearance.BorderSize = 0;
            this.btnFirstPage.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnFirstPage.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.btnFirstPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFirstPage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnFirstPage.Image = global::ZalriRix.MasterBuilder.Properties.Resources.First;
            this.btnFirstPage.Location = new System.Drawing.Point(0, 0);
            this.btnFirstPage.Name = "btnFirstPage";
            this.btnFirstPage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnFirstPage.Size = new System.Drawing.Size(21, 23);
            this.btnFirstPage.TabIndex = 7;
            this.btnFirstPage.TabStop = false;
            this.btnFirstPage.Tag = "|<";
            this.btnFirstPage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnFirstPage.UseVisualStyleBackColor = false;
            this.btnFirstPage.Click += new System.EventHandler(this.OnDataControlClick);
            // 
            // lblPages
            // 
            this.lblPages.BackColor = System.Drawing.SystemColors.Window;
            this.lblPages.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPages.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblPages.Location = new System.Drawing.Point(42, 1);
            this.lblPages.Name = "lblPages";
            this.lblPages.Size = new System.Drawing.Size(89, 21);
            this.lblPages.TabIndex = 8;
            this.lblPages.Text = "Page 1 of 1";
            this.lblPages.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBackColor
            // 
            this.lblBackColor.BackColor = System.Drawing.Color.White;
            this.lblBackColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblBackColor.Location = new System.Drawing.Point(304, 13);
            this.lblBackColor.Name = "lblBackColor";
            this.lblBackColor.Size = new System.Drawing.Size(14, 14);
            this.lblBackColor.TabIndex = 7;
            this.lblBackColor.Tag = "backColor";
            this.toolTip1.SetToolTip(this.lblBackColor, "Click here to change the background color");
            this.lblBackColor.Click += new System.EventHandler(this.OnColorLabelClick);
            // 
            // vScroll
            // 
            this.vScroll.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScroll.Location = new System.Drawing.Point(823, 51);
            this.vScroll.Name = "vScroll";
            this.vScroll.Size = new System.Drawing.Size(23, 458);
            this.vScroll.TabIndex = 26;
            this.vScroll.ValueChanged += new System.EventHandler(this.vScroll_ValueChanged);
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(846, 27);
            this.mbToolBar1.TabIndex = 27;
            this.mbToolBar1.TabStop = false;
            // 
            // FormDesigner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(846, 537);
            this.Controls.Add(this.vScroll);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.formDesignPage1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpContextID = 3001;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(732, 225);
            this.Name = "FormDesigner";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = " 13-5 Form/Report Page Design";
            this.Load += new System.EventHandler(this.FormDesigner_Load);
            this.Shown += new System.EventHandler(this.FormDesigner_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDesigner_FormClosing);
            this.Resize += new System.EventHandler(this.FormDesigner_Resize);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDesigner_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.pnlLineProps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.up_downWidth)).EndInit();
            this.pnlRuleSpace.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.up_downRuleSpace)).EndInit();
            this.Frame1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
