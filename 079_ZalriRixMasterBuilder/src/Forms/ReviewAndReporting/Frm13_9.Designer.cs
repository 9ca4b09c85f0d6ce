namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    partial class Frm13_9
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
            if (disposing && (components != null)) {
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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Private");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Company");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Shared");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm13_9));
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Private");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Company");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Shared");
            this.tabControl1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBTabControl();
            this.tabReports = new System.Windows.Forms.TabPage();
            this.treReports = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTreeView();
            this.imgTreePics = new System.Windows.Forms.ImageList(this.components);
            this.tabForms = new System.Windows.Forms.TabPage();
            this.treForms = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTreeView();
            this.mnuPop = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lblOutlookInstruction = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabReports.SuspendLayout();
            this.tabForms.SuspendLayout();
            this.mnuPop.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabReports);
            this.tabControl1.Controls.Add(this.tabForms);
            this.tabControl1.Location = new System.Drawing.Point(12, 164);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(367, 285);
            this.tabControl1.TabIndex = 0;
            // 
            // tabReports
            // 
            this.tabReports.Controls.Add(this.treReports);
            this.tabReports.Location = new System.Drawing.Point(4, 24);
            this.tabReports.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabReports.Name = "tabReports";
            this.tabReports.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabReports.Size = new System.Drawing.Size(359, 257);
            this.tabReports.TabIndex = 0;
            this.tabReports.Text = "Reports";
            this.tabReports.UseVisualStyleBackColor = true;
            // 
            // treReports
            // 
            this.treReports.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treReports.ImageIndex = 0;
            this.treReports.ImageList = this.imgTreePics;
            this.treReports.Location = new System.Drawing.Point(4, 3);
            this.treReports.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.treReports.Name = "treReports";
            treeNode1.Name = "NodePrivate";
            treeNode1.Text = "Private";
            treeNode2.Name = "NodeCompany";
            treeNode2.Text = "Company";
            treeNode3.Name = "NodeShared";
            treeNode3.Text = "Shared";
            this.treReports.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
            this.treReports.SelectedImageIndex = 0;
            this.treReports.Size = new System.Drawing.Size(351, 251);
            this.treReports.SuppressDoubleClick = false;
            this.treReports.TabIndex = 1;
            this.treReports.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.OnTreeAfterLabelEdit);
            this.treReports.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treReports_AfterCollapse);
            this.treReports.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treReports_AfterExpand);
            this.treReports.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnTreeItemDrag);
            this.treReports.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnTreeDragDrop);
            this.treReports.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnTreeDragEnter);
            this.treReports.DragOver += new System.Windows.Forms.DragEventHandler(this.OnTreeDragOver);
            this.treReports.DragLeave += new System.EventHandler(this.OnTreeDragLeave);
            this.treReports.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTreeMouseDown);
            // 
            // imgTreePics
            // 
            this.imgTreePics.Images.AddStrip((System.Drawing.Image)resources.GetObject("imgTreePics.ImageStream"));
            this.imgTreePics.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.imgTreePics.Images.SetKeyName(0, "Closed");
            this.imgTreePics.Images.SetKeyName(1, "Open");
            this.imgTreePics.Images.SetKeyName(2, "RPF");
            this.imgTreePics.Images.SetKeyName(3, "RPF_Selected");
            this.imgTreePics.Images.SetKeyName(4, "Form");
            this.imgTreePics.Images.SetKeyName(5, "Form_Selected");
            // 
            // tabForms
            // 
            this.tabForms.Controls.Add(this.treForms);
            this.tabForms.Location = new System.Drawing.Point(4, 22);
            this.tabForms.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabForms.Name = "tabForms";
            this.tabForms.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabForms.Size = new System.Drawing.Size(359, 259);
            this.tabForms.TabIndex = 1;
            this.tabForms.Text = "Report Forms";
            this.tabForms.UseVisualStyleBackColor = true;
            // 
            // treForms
            // 
            this.treForms.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treForms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treForms.ImageIndex = 0;
            this.treForms.ImageList = this.imgTreePics;
            this.treForms.Location = new System.Drawing.Point(4, 3);
            this.treForms.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.treForms.Name = "treForms";
            treeNode4.Name = "NodePrivate";
            treeNode4.Text = "Private";
            treeNode5.Name = "NodeCompany";
            treeNode5.Text = "Company";
            treeNode6.Name = "NodeShared";
            treeNode6.Text = "Shared";
            this.treForms.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode4,
            treeNode5,
            treeNode6});
            this.treForms.SelectedImageIndex = 0;
            this.treForms.Size = new System.Drawing.Size(351, 253);
            this.treForms.SuppressDoubleClick = false;
            this.treForms.TabIndex = 0;
            this.treForms.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.OnTreeAfterLabelEdit);
            this.treForms.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treReports_AfterCollapse);
            this.treForms.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treReports_AfterExpand);
            this.treForms.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnTreeItemDrag);
            this.treForms.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnTreeDragDrop);
            this.treForms.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnTreeDragEnter);
            this.treForms.DragOver += new System.Windows.Forms.DragEventHandler(this.OnTreeDragOver);
            this.treForms.DragLeave += new System.EventHandler(this.OnTreeDragLeave);
            this.treForms.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTreeMouseDown);
            // 
            // mnuPop
            // 
            this.mnuPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.editToolStripMenuItem,
            this.renameToolStripMenuItem});
            this.mnuPop.Name = "mnuPop";
            this.mnuPop.Size = new System.Drawing.Size(118, 70);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.deleteToolStripMenuItem.Text = "&Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.renameToolStripMenuItem.Text = "&Rename";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // lblOutlookInstruction
            // 
            this.lblOutlookInstruction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblOutlookInstruction.BackColor = System.Drawing.Color.LemonChiffon;
            this.lblOutlookInstruction.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblOutlookInstruction.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblOutlookInstruction.ForeColor = System.Drawing.Color.Black;
            this.lblOutlookInstruction.Location = new System.Drawing.Point(14, 24);
            this.lblOutlookInstruction.Name = "lblOutlookInstruction";
            this.lblOutlookInstruction.Padding = new System.Windows.Forms.Padding(6, 3, 6, 3);
            this.lblOutlookInstruction.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblOutlookInstruction.Size = new System.Drawing.Size(360, 124);
            this.lblOutlookInstruction.TabIndex = 43;
            this.lblOutlookInstruction.Text = resources.GetString("lblOutlookInstruction.Text");
            this.lblOutlookInstruction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Frm13_9
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(392, 461);
            this.Controls.Add(this.lblOutlookInstruction);
            this.Controls.Add(this.tabControl1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.HelpContextID = 6631;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MinimumSize = new System.Drawing.Size(408, 500);
            this.Name = "Frm13_9";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "13-9 Report File Manager";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Frm13_9_FormClosed);
            this.Load += new System.EventHandler(this.Frm13_9_Load);
            this.Shown += new System.EventHandler(this.Frm13_9_Shown);
            this.Resize += new System.EventHandler(this.Frm13_9_Resize);
            this.tabControl1.ResumeLayout(false);
            this.tabReports.ResumeLayout(false);
            this.tabForms.ResumeLayout(false);
            this.mnuPop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ZalriRix.MasterBuilder.CodePort.Controls.MBTabControl tabControl1;
        private System.Windows.Forms.TabPage tabReports;
        private System.Windows.Forms.TabPage tabForms;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTreeView treForms;
        public System.Windows.Forms.ImageList imgTreePics;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTreeView treReports;
        private System.Windows.Forms.ContextMenuStrip mnuPop;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        public System.Windows.Forms.Label lblOutlookInstruction;
    }
}
