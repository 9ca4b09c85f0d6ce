using ZalriRix.MasterBuilder.UIManagement;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using static ZalriRix.MasterBuilder.UIManagement.FormManager;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{

	partial class ACACoveredIndividualRow
	{

		//UserControl overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ACACoveredIndividualRow));
			btnDelete = new System.Windows.Forms.Button();
			_CoverageMonth_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			_CoverageMonth_12.CheckedChanged += new System.EventHandler(CoverageMonth_CheckedChanged);
			_CoverageMonth_12.Enter += new System.EventHandler(Checkbox_Enter);
			_CoverageMonth_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			_CoverageMonth_11.CheckedChanged += new System.EventHandler(CoverageMonth_CheckedChanged);
			_CoverageMonth_11.Enter += new System.EventHandler(Checkbox_Enter);
			_CoverageMonth_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			_CoverageMonth_10.CheckedChanged += new System.EventHandler(CoverageMonth_CheckedChanged);
			_CoverageMonth_10.Enter += new System.EventHandler(Checkbox_Enter);
			_CoverageMonth_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			_CoverageMonth_9.CheckedChanged += new System.EventHandler(CoverageMonth_CheckedChanged);
			_CoverageMonth_9.Enter += new System.EventHandler(Checkbox_Enter);
			_CoverageMonth_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			_CoverageMonth_8.CheckedChanged += new System.EventHandler(CoverageMonth_CheckedChanged);
			_CoverageMonth_8.Enter += new System.EventHandler(Checkbox_Enter);
			_CoverageMonth_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			_CoverageMonth_7.CheckedChanged += new System.EventHandler(CoverageMonth_CheckedChanged);
			_CoverageMonth_7.Enter += new System.EventHandler(Checkbox_Enter);
			_CoverageMonth_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			_CoverageMonth_6.CheckedChanged += new System.EventHandler(CoverageMonth_CheckedChanged);
			_CoverageMonth_6.Enter += new System.EventHandler(Checkbox_Enter);
			_CoverageMonth_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			_CoverageMonth_5.CheckedChanged += new System.EventHandler(CoverageMonth_CheckedChanged);
			_CoverageMonth_5.Enter += new System.EventHandler(Checkbox_Enter);
			_CoverageMonth_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			_CoverageMonth_4.CheckedChanged += new System.EventHandler(CoverageMonth_CheckedChanged);
			_CoverageMonth_4.Enter += new System.EventHandler(Checkbox_Enter);
			_CoverageMonth_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			_CoverageMonth_3.CheckedChanged += new System.EventHandler(CoverageMonth_CheckedChanged);
			_CoverageMonth_3.Enter += new System.EventHandler(Checkbox_Enter);
			_CoverageMonth_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			_CoverageMonth_2.CheckedChanged += new System.EventHandler(CoverageMonth_CheckedChanged);
			_CoverageMonth_2.Enter += new System.EventHandler(Checkbox_Enter);
			_CoverageMonth_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			_CoverageMonth_1.CheckedChanged += new System.EventHandler(CoverageMonth_CheckedChanged);
			_CoverageMonth_1.Enter += new System.EventHandler(Checkbox_Enter);
			_Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			_Text1_3.Enter += new System.EventHandler(Text1_Enter);
			_Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			_Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			_Text1_3.Leave += new System.EventHandler(Text1_Leave);
			cmbCoveredIndividual_Relation = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			cmbCoveredIndividual_Relation.SelectedIndexChanged += new System.EventHandler(cmbCoveredIndividual_Relation_SelectedIndexChanged);
			cmbCoveredIndividual_Relation.Enter += new System.EventHandler(cmbCoveredIndividual_Relation_Enter);
			cmbCoveredIndividual_Relation.KeyDown += new System.Windows.Forms.KeyEventHandler(cmbCoveredIndividual_Relation_KeyDown);
			cmbCoveredIndividual_Relation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(cmbCoveredIndividual_Relation_KeyPress);
			_Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			_Text1_2.Enter += new System.EventHandler(Text1_Enter);
			_Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			_Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			_Text1_2.Leave += new System.EventHandler(Text1_Leave);
			_Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			_Text1_1.Enter += new System.EventHandler(Text1_Enter);
			_Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
			_Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
			_Text1_1.Leave += new System.EventHandler(Text1_Leave);
			SuspendLayout();
			// 
			// btnDelete
			// 
			btnDelete.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			btnDelete.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			btnDelete.FlatAppearance.BorderSize = 0;
			btnDelete.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			btnDelete.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			btnDelete.FlatStyle = FlatStyle.Flat;
			btnDelete.Image = (Image)resources.GetObject("btnDelete.Image");
			btnDelete.Location = new Point(812, 0);
			btnDelete.Name = "btnDelete";
			btnDelete.Size = new Size(24, 24);
			btnDelete.TabIndex = 16;
			btnDelete.TabStop = false;
			btnDelete.TextAlign = ContentAlignment.BottomLeft;
			btnDelete.UseVisualStyleBackColor = true;
			btnDelete.Click += new System.EventHandler(btnDelete_Click);
			// 
			// _CoverageMonth_12
			// 
			_CoverageMonth_12.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_CoverageMonth_12.AutoSize = true;
			_CoverageMonth_12.DataChanged = false;
			_CoverageMonth_12.DataField = "acaind.cvgdec";
			_CoverageMonth_12.Location = new Point(785, 6);
			_CoverageMonth_12.Name = "_CoverageMonth_12";
			_CoverageMonth_12.Size = new Size(15, 14);
			_CoverageMonth_12.TabIndex = 15;
			_CoverageMonth_12.Tag = "";
			_CoverageMonth_12.UseVisualStyleBackColor = true;
			// 
			// _CoverageMonth_11
			// 
			_CoverageMonth_11.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_CoverageMonth_11.AutoSize = true;
			_CoverageMonth_11.DataChanged = false;
			_CoverageMonth_11.DataField = "acaind.cvgnov";
			_CoverageMonth_11.Location = new Point(759, 6);
			_CoverageMonth_11.Name = "_CoverageMonth_11";
			_CoverageMonth_11.Size = new Size(15, 14);
			_CoverageMonth_11.TabIndex = 14;
			_CoverageMonth_11.Tag = "";
			_CoverageMonth_11.UseVisualStyleBackColor = true;
			// 
			// _CoverageMonth_10
			// 
			_CoverageMonth_10.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_CoverageMonth_10.AutoSize = true;
			_CoverageMonth_10.DataChanged = false;
			_CoverageMonth_10.DataField = "acaind.cvgoct";
			_CoverageMonth_10.Location = new Point(733, 6);
			_CoverageMonth_10.Name = "_CoverageMonth_10";
			_CoverageMonth_10.Size = new Size(15, 14);
			_CoverageMonth_10.TabIndex = 13;
			_CoverageMonth_10.Tag = "";
			_CoverageMonth_10.UseVisualStyleBackColor = true;
			// 
			// _CoverageMonth_9
			// 
			_CoverageMonth_9.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_CoverageMonth_9.AutoSize = true;
			_CoverageMonth_9.DataChanged = false;
			_CoverageMonth_9.DataField = "acaind.cvgsep";
			_CoverageMonth_9.Location = new Point(707, 6);
			_CoverageMonth_9.Name = "_CoverageMonth_9";
			_CoverageMonth_9.Size = new Size(15, 14);
			_CoverageMonth_9.TabIndex = 12;
			_CoverageMonth_9.Tag = "";
			_CoverageMonth_9.UseVisualStyleBackColor = true;
			// 
			// _CoverageMonth_8
			// 
			_CoverageMonth_8.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_CoverageMonth_8.AutoSize = true;
			_CoverageMonth_8.DataChanged = false;
			_CoverageMonth_8.DataField = "acaind.cvgaug";
			_CoverageMonth_8.Location = new Point(681, 6);
			_CoverageMonth_8.Name = "_CoverageMonth_8";
			_CoverageMonth_8.Size = new Size(15, 14);
			_CoverageMonth_8.TabIndex = 11;
			_CoverageMonth_8.Tag = "";
			_CoverageMonth_8.UseVisualStyleBackColor = true;
			// 
			// _CoverageMonth_7
			// 
			_CoverageMonth_7.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_CoverageMonth_7.AutoSize = true;
			_CoverageMonth_7.DataChanged = false;
			_CoverageMonth_7.DataField = "acaind.cvgjul";
			_CoverageMonth_7.Location = new Point(655, 6);
			_CoverageMonth_7.Name = "_CoverageMonth_7";
			_CoverageMonth_7.Size = new Size(15, 14);
			_CoverageMonth_7.TabIndex = 10;
			_CoverageMonth_7.Tag = "";
			_CoverageMonth_7.UseVisualStyleBackColor = true;
			// 
			// _CoverageMonth_6
			// 
			_CoverageMonth_6.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_CoverageMonth_6.AutoSize = true;
			_CoverageMonth_6.DataChanged = false;
			_CoverageMonth_6.DataField = "acaind.cvgjun";
			_CoverageMonth_6.Location = new Point(629, 6);
			_CoverageMonth_6.Name = "_CoverageMonth_6";
			_CoverageMonth_6.Size = new Size(15, 14);
			_CoverageMonth_6.TabIndex = 9;
			_CoverageMonth_6.Tag = "";
			_CoverageMonth_6.UseVisualStyleBackColor = true;
			// 
			// _CoverageMonth_5
			// 
			_CoverageMonth_5.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_CoverageMonth_5.AutoSize = true;
			_CoverageMonth_5.DataChanged = false;
			_CoverageMonth_5.DataField = "acaind.cvgmay";
			_CoverageMonth_5.Location = new Point(603, 6);
			_CoverageMonth_5.Name = "_CoverageMonth_5";
			_CoverageMonth_5.Size = new Size(15, 14);
			_CoverageMonth_5.TabIndex = 8;
			_CoverageMonth_5.Tag = "";
			_CoverageMonth_5.UseVisualStyleBackColor = true;
			// 
			// _CoverageMonth_4
			// 
			_CoverageMonth_4.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_CoverageMonth_4.AutoSize = true;
			_CoverageMonth_4.DataChanged = false;
			_CoverageMonth_4.DataField = "acaind.cvgapr";
			_CoverageMonth_4.Location = new Point(577, 6);
			_CoverageMonth_4.Name = "_CoverageMonth_4";
			_CoverageMonth_4.Size = new Size(15, 14);
			_CoverageMonth_4.TabIndex = 7;
			_CoverageMonth_4.Tag = "";
			_CoverageMonth_4.UseVisualStyleBackColor = true;
			// 
			// _CoverageMonth_3
			// 
			_CoverageMonth_3.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_CoverageMonth_3.AutoSize = true;
			_CoverageMonth_3.DataChanged = false;
			_CoverageMonth_3.DataField = "acaind.cvgmar";
			_CoverageMonth_3.Location = new Point(551, 6);
			_CoverageMonth_3.Name = "_CoverageMonth_3";
			_CoverageMonth_3.Size = new Size(15, 14);
			_CoverageMonth_3.TabIndex = 6;
			_CoverageMonth_3.Tag = "";
			_CoverageMonth_3.UseVisualStyleBackColor = true;
			// 
			// _CoverageMonth_2
			// 
			_CoverageMonth_2.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_CoverageMonth_2.AutoSize = true;
			_CoverageMonth_2.DataChanged = false;
			_CoverageMonth_2.DataField = "acaind.cvgfeb";
			_CoverageMonth_2.Location = new Point(525, 6);
			_CoverageMonth_2.Name = "_CoverageMonth_2";
			_CoverageMonth_2.Size = new Size(15, 14);
			_CoverageMonth_2.TabIndex = 5;
			_CoverageMonth_2.Tag = "";
			_CoverageMonth_2.UseVisualStyleBackColor = true;
			// 
			// _CoverageMonth_1
			// 
			_CoverageMonth_1.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_CoverageMonth_1.AutoSize = true;
			_CoverageMonth_1.DataChanged = false;
			_CoverageMonth_1.DataField = "acaind.cvgjan";
			_CoverageMonth_1.Location = new Point(499, 6);
			_CoverageMonth_1.Name = "_CoverageMonth_1";
			_CoverageMonth_1.Size = new Size(15, 14);
			_CoverageMonth_1.TabIndex = 4;
			_CoverageMonth_1.Tag = "";
			_CoverageMonth_1.UseVisualStyleBackColor = true;
			// 
			// _Text1_3
			// 
			_Text1_3.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_Text1_3.DataChanged = true;
			_Text1_3.DataField = "acaind.dtbrth";
			_Text1_3.HideCaret = false;
			_Text1_3.KillF7Default = false;
			_Text1_3.Location = new Point(401, 1);
			_Text1_3.Name = "_Text1_3";
			_Text1_3.SelectTextOnEnter = true;
			_Text1_3.Size = new Size(76, 23);
			_Text1_3.SuppressMessages = false;
			_Text1_3.SuppressSelectOnFocus = false;
			_Text1_3.TabIndex = 3;
			// 
			// cmbCoveredIndividual_Relation
			// 
			cmbCoveredIndividual_Relation.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			cmbCoveredIndividual_Relation.DataChanged = false;
			cmbCoveredIndividual_Relation.DataField = "acaind.relatn";
			cmbCoveredIndividual_Relation.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbCoveredIndividual_Relation.FormattingEnabled = true;
			cmbCoveredIndividual_Relation.Items.AddRange(new object[] { "Self", "Spouse", "Child", "Other" });
			cmbCoveredIndividual_Relation.Location = new Point(237, 1);
			cmbCoveredIndividual_Relation.Name = "cmbCoveredIndividual_Relation";
			cmbCoveredIndividual_Relation.Size = new Size(76, 23);
			cmbCoveredIndividual_Relation.TabIndex = 1;
			cmbCoveredIndividual_Relation.Tag = "";
			// 
			// _Text1_2
			//
			_Text1_2.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Right);
			_Text1_2.DataChanged = true;
			_Text1_2.DataField = "acaind.socsec";
			_Text1_2.HideCaret = false;
			_Text1_2.KillF7Default = false;
			_Text1_2.Location = new Point(319, 1);
			_Text1_2.Name = "_Text1_2";
			_Text1_2.SelectTextOnEnter = true;
			_Text1_2.Size = new Size(76, 23);
			_Text1_2.SuppressMessages = false;
			_Text1_2.SuppressSelectOnFocus = false;
			_Text1_2.TabIndex = 2;
			// 
			// _Text1_1
			// 
			_Text1_1.Anchor = (AnchorStyles)((int)System.Windows.Forms.AnchorStyles.Top | (int)System.Windows.Forms.AnchorStyles.Left | (int)System.Windows.Forms.AnchorStyles.Right);
			_Text1_1.DataChanged = true;
			_Text1_1.DataField = "acaind.indnme";
			_Text1_1.HideCaret = false;
			_Text1_1.KillF7Default = false;
			_Text1_1.Location = new Point(1, 1);
			_Text1_1.Name = "_Text1_1";
			_Text1_1.SelectTextOnEnter = true;
			_Text1_1.Size = new Size(230, 23);
			_Text1_1.SuppressMessages = false;
			_Text1_1.SuppressSelectOnFocus = false;
			_Text1_1.TabIndex = 0;
			// 
			// ACACoveredIndividualRow
			// 
			AutoScaleMode = AutoScaleMode.None;
			Controls.Add(_CoverageMonth_12);
			Controls.Add(_CoverageMonth_11);
			Controls.Add(_CoverageMonth_10);
			Controls.Add(_CoverageMonth_9);
			Controls.Add(_CoverageMonth_8);
			Controls.Add(_CoverageMonth_7);
			Controls.Add(_CoverageMonth_6);
			Controls.Add(_CoverageMonth_5);
			Controls.Add(_CoverageMonth_4);
			Controls.Add(_CoverageMonth_3);
			Controls.Add(_CoverageMonth_2);
			Controls.Add(_CoverageMonth_1);
			Controls.Add(_Text1_3);
			Controls.Add(cmbCoveredIndividual_Relation);
			Controls.Add(_Text1_2);
			Controls.Add(_Text1_1);
			Controls.Add(btnDelete);
			Font = new Font("Segoe UI", 9.0f, FontStyle.Regular, GraphicsUnit.Point, 0);
			Name = "ACACoveredIndividualRow";
			Size = new Size(840, 26);
			ResumeLayout(false);
			PerformLayout();

		}

		public Button btnDelete;
		private VbxCheckBox _CoverageMonth_12;

		private VbxCheckBox _CoverageMonth_11;

		private VbxCheckBox _CoverageMonth_10;

		private VbxCheckBox _CoverageMonth_9;

		private VbxCheckBox _CoverageMonth_8;

		private VbxCheckBox _CoverageMonth_7;

		private VbxCheckBox _CoverageMonth_6;

		private VbxCheckBox _CoverageMonth_5;

		private VbxCheckBox _CoverageMonth_4;

		private VbxCheckBox _CoverageMonth_3;

		private VbxCheckBox _CoverageMonth_2;

		private VbxCheckBox _CoverageMonth_1;

		private VbxTextBox _Text1_3;

		private VbxComboBox cmbCoveredIndividual_Relation;

		private VbxTextBox _Text1_2;

		private VbxTextBox _Text1_1;

		private void InitializeText()
		{
			Text1[1] = _Text1_1;
			Text1[2] = _Text1_2;
			Text1[3] = _Text1_3;
		}

		private void InitializeCoverageMonth()
		{
			CoverageMonth[1] = _CoverageMonth_1;
			CoverageMonth[2] = _CoverageMonth_2;
			CoverageMonth[3] = _CoverageMonth_3;
			CoverageMonth[4] = _CoverageMonth_4;
			CoverageMonth[5] = _CoverageMonth_5;
			CoverageMonth[6] = _CoverageMonth_6;
			CoverageMonth[7] = _CoverageMonth_7;
			CoverageMonth[8] = _CoverageMonth_8;
			CoverageMonth[9] = _CoverageMonth_9;
			CoverageMonth[10] = _CoverageMonth_10;
			CoverageMonth[11] = _CoverageMonth_11;
			CoverageMonth[12] = _CoverageMonth_12;
		}
	}
}
