using System;
using System.IO;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	/// <summary>
	/// Save dialog of the report writer and the form designer: a file name and where it is kept,
	/// for this user only (IsPrivate), for this company (IsCompany) or shared by all (IsPublic).
	/// The caller preselects the place and may pass a full path; after OK FileName holds the bare
	/// file name and the caller builds the folder from the place chosen. Cancel leaves FileName
	/// empty.
	/// </summary>
	internal class SaveInFolderDialog : VbxForm
	{
		private Label lblFileName;
		private TextBox txtFileName;
		private RadioButton optPrivate;
		private RadioButton optCompany;
		private RadioButton optPublic;
		private Button cmd_OK;
		private Button cmd_Cancel;

		public string FileName { get; set; } = string.Empty;
		public bool IsPrivate { get; set; }
		public bool IsCompany { get; set; }
		public bool IsPublic { get; set; }
		private bool _saved;

		public SaveInFolderDialog(string caption)
		{
			InitializeComponent();
			this.Text = caption;
		}

		private void SaveInFolderDialog_Load(object sender, EventArgs e)
		{
			txtFileName.Text = Path.GetFileName(FileName ?? string.Empty);
			optPrivate.Checked = IsPrivate;
			optCompany.Checked = IsCompany && !IsPrivate;
			optPublic.Checked = !optPrivate.Checked && !optCompany.Checked;
		}

		private void cmd_OK_Click(object sender, EventArgs e)
		{
			string name = txtFileName.Text.Trim();
			if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Enter a valid file name.");
				return;
			}
			FileName = name;
			_saved = true;
			IsPrivate = optPrivate.Checked;
			IsCompany = optCompany.Checked;
			IsPublic = optPublic.Checked;
			Close();
		}

		private void cmd_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void SaveInFolderDialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Closing the window any other way than OK is a cancel.
			if (!_saved)
				FileName = string.Empty;
		}

		private void InitializeComponent()
		{
			lblFileName = new Label();
			txtFileName = new TextBox();
			optPrivate = new RadioButton();
			optCompany = new RadioButton();
			optPublic = new RadioButton();
			cmd_OK = new Button();
			cmd_Cancel = new Button();
			this.SuspendLayout();
			lblFileName.Location = new System.Drawing.Point(12, 15);
			lblFileName.Name = "lblFileName";
			lblFileName.Size = new System.Drawing.Size(70, 20);
			lblFileName.Text = "File name";
			txtFileName.Location = new System.Drawing.Point(88, 12);
			txtFileName.Name = "txtFileName";
			txtFileName.Size = new System.Drawing.Size(284, 23);
			txtFileName.TabIndex = 0;
			optPrivate.Location = new System.Drawing.Point(88, 44);
			optPrivate.Name = "optPrivate";
			optPrivate.Size = new System.Drawing.Size(284, 22);
			optPrivate.TabIndex = 1;
			optPrivate.Text = "Private (this user only)";
			optCompany.Location = new System.Drawing.Point(88, 68);
			optCompany.Name = "optCompany";
			optCompany.Size = new System.Drawing.Size(284, 22);
			optCompany.TabIndex = 2;
			optCompany.Text = "Company (this company only)";
			optPublic.Location = new System.Drawing.Point(88, 92);
			optPublic.Name = "optPublic";
			optPublic.Size = new System.Drawing.Size(284, 22);
			optPublic.TabIndex = 3;
			optPublic.Text = "Shared (all companies)";
			cmd_OK.Location = new System.Drawing.Point(216, 124);
			cmd_OK.Name = "cmd_OK";
			cmd_OK.Size = new System.Drawing.Size(75, 25);
			cmd_OK.TabIndex = 4;
			cmd_OK.Text = "OK";
			cmd_OK.Click += new EventHandler(cmd_OK_Click);
			cmd_Cancel.Location = new System.Drawing.Point(297, 124);
			cmd_Cancel.Name = "cmd_Cancel";
			cmd_Cancel.Size = new System.Drawing.Size(75, 25);
			cmd_Cancel.TabIndex = 5;
			cmd_Cancel.Text = "Cancel";
			cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
			this.AcceptButton = cmd_OK;
			this.CancelButton = cmd_Cancel;
			this.ClientSize = new System.Drawing.Size(384, 161);
			this.Controls.Add(lblFileName);
			this.Controls.Add(txtFileName);
			this.Controls.Add(optPrivate);
			this.Controls.Add(optCompany);
			this.Controls.Add(optPublic);
			this.Controls.Add(cmd_OK);
			this.Controls.Add(cmd_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Load += new EventHandler(SaveInFolderDialog_Load);
			this.FormClosed += new FormClosedEventHandler(SaveInFolderDialog_FormClosed);
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// Save dialog of 13-3 Report Writer; ReportTitle is shown in the caption.
	/// </summary>
	internal class ReportSaver : SaveInFolderDialog
	{
		public ReportSaver() : base("Save Report") { }

		public string ReportTitle
		{
			get { return _reportTitle; }
			set { _reportTitle = value ?? string.Empty; this.Text = _reportTitle.Length > 0 ? "Save Report - " + _reportTitle : "Save Report"; }
		}
		private string _reportTitle = string.Empty;
	}

	/// <summary>
	/// Save dialog of 13-5 Form/Report Page Design.
	/// </summary>
	internal class FormDesignSaver : SaveInFolderDialog
	{
		public FormDesignSaver() : base("Save Form Design") { }
	}
}
