using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class TakeoffLaunch
	{
		private System.ComponentModel.IContainer components;
		private Label lblJob;
		public VbxTextBox txtJob;
		private Button btnOpenTakeoff;
		private Label lblTemplates;
		private MbListView lstTemplates;
		private ColumnHeader columnName;
		private ColumnHeader columnDate;
		private ColumnHeader columnUser;
		private Button btnOpenTemplate;
		private Button btnNewTemplate;
		private Button btnCancel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			lblJob = new Label();
			txtJob = new VbxTextBox();
			btnOpenTakeoff = new Button();
			lblTemplates = new Label();
			lstTemplates = new MbListView(components);
			columnName = new ColumnHeader();
			columnDate = new ColumnHeader();
			columnUser = new ColumnHeader();
			btnOpenTemplate = new Button();
			btnNewTemplate = new Button();
			btnCancel = new Button();
			SuspendLayout();

			lblJob.AutoSize = true;
			lblJob.Location = new Point(12, 16);
			lblJob.Name = "lblJob";
			lblJob.Text = "Job#";

			txtJob.DataField = "ptotkf.recnum";
			txtJob.Location = new Point(70, 12);
			txtJob.Name = "txtJob";
			txtJob.Size = new Size(120, 23);
			txtJob.TabIndex = 0;
			txtJob.KeyDown += new KeyEventHandler(txtJob_KeyDown);

			btnOpenTakeoff.Location = new Point(200, 11);
			btnOpenTakeoff.Name = "btnOpenTakeoff";
			btnOpenTakeoff.Size = new Size(110, 25);
			btnOpenTakeoff.TabIndex = 1;
			btnOpenTakeoff.Text = "Open Takeoff";
			btnOpenTakeoff.UseVisualStyleBackColor = true;
			btnOpenTakeoff.Click += new System.EventHandler(btnOpenTakeoff_Click);

			lblTemplates.AutoSize = true;
			lblTemplates.Location = new Point(12, 50);
			lblTemplates.Name = "lblTemplates";
			lblTemplates.Text = "Templates";

			lstTemplates.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lstTemplates.Columns.AddRange(new ColumnHeader[] { columnName, columnDate, columnUser });
			lstTemplates.FullRowSelect = true;
			lstTemplates.GridLines = true;
			lstTemplates.HideSelection = false;
			lstTemplates.MultiSelect = false;
			lstTemplates.Location = new Point(12, 70);
			lstTemplates.Name = "lstTemplates";
			lstTemplates.Size = new Size(460, 200);
			lstTemplates.TabIndex = 2;
			lstTemplates.View = View.Details;
			lstTemplates.DoubleClick += new System.EventHandler(btnOpenTemplate_Click);
			columnName.Text = "Template";
			columnName.Width = 250;
			columnDate.Text = "Saved";
			columnDate.Width = 90;
			columnUser.Text = "User";
			columnUser.Width = 100;

			btnOpenTemplate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnOpenTemplate.Location = new Point(12, 282);
			btnOpenTemplate.Name = "btnOpenTemplate";
			btnOpenTemplate.Size = new Size(110, 25);
			btnOpenTemplate.TabIndex = 3;
			btnOpenTemplate.Text = "Open Template";
			btnOpenTemplate.UseVisualStyleBackColor = true;
			btnOpenTemplate.Click += new System.EventHandler(btnOpenTemplate_Click);

			btnNewTemplate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnNewTemplate.Location = new Point(130, 282);
			btnNewTemplate.Name = "btnNewTemplate";
			btnNewTemplate.Size = new Size(110, 25);
			btnNewTemplate.TabIndex = 4;
			btnNewTemplate.Text = "New Template";
			btnNewTemplate.UseVisualStyleBackColor = true;
			btnNewTemplate.Click += new System.EventHandler(btnNewTemplate_Click);

			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(392, 282);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(80, 25);
			btnCancel.TabIndex = 5;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new System.EventHandler(btnCancel_Click);

			AcceptButton = btnOpenTakeoff;
			CancelButton = btnCancel;
			ClientSize = new Size(484, 319);
			Controls.Add(lblJob);
			Controls.Add(txtJob);
			Controls.Add(btnOpenTakeoff);
			Controls.Add(lblTemplates);
			Controls.Add(lstTemplates);
			Controls.Add(btnOpenTemplate);
			Controls.Add(btnNewTemplate);
			Controls.Add(btnCancel);
			Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(400, 250);
			Load += new System.EventHandler(TakeoffLaunch_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
