/*
 * Edits a report's note: the caller sets NoteText before showing the dialog, and only OK copies
 * the box back into NoteText.
 */
using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	/// <summary>
	/// Edits the note kept with a custom report (13-3 Report Writer). NoteText holds the note going
	/// in and, after OK, the edited note; Cancel leaves it as it was.
	/// </summary>
	internal class ReportNote : VbxForm
	{
		private TextBox txtNote;
		private Button cmd_OK;
		private Button cmd_Cancel;

		public string NoteText { get; set; } = string.Empty;

		public ReportNote()
		{
			InitializeComponent();
		}

		private void ReportNote_Load(object sender, EventArgs e)
		{
			// The box is filled on Load, not in the constructor, so a NoteText set after
			// construction is the one shown.
			txtNote.Text = NoteText;
		}

		private void cmd_OK_Click(object sender, EventArgs e)
		{
			NoteText = txtNote.Text;
			Close();
		}

		private void cmd_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			txtNote = new TextBox();
			cmd_OK = new Button();
			cmd_Cancel = new Button();
			this.SuspendLayout();
			txtNote.AcceptsReturn = true;
			txtNote.Location = new System.Drawing.Point(12, 12);
			txtNote.Multiline = true;
			txtNote.Name = "txtNote";
			txtNote.ScrollBars = ScrollBars.Vertical;
			txtNote.Size = new System.Drawing.Size(360, 160);
			txtNote.TabIndex = 0;
			cmd_OK.Location = new System.Drawing.Point(216, 180);
			cmd_OK.Name = "cmd_OK";
			cmd_OK.Size = new System.Drawing.Size(75, 25);
			cmd_OK.TabIndex = 1;
			cmd_OK.Text = "OK";
			cmd_OK.Click += new EventHandler(cmd_OK_Click);
			cmd_Cancel.Location = new System.Drawing.Point(297, 180);
			cmd_Cancel.Name = "cmd_Cancel";
			cmd_Cancel.Size = new System.Drawing.Size(75, 25);
			cmd_Cancel.TabIndex = 2;
			cmd_Cancel.Text = "Cancel";
			cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
			this.CancelButton = cmd_Cancel;
			this.ClientSize = new System.Drawing.Size(384, 217);
			this.Controls.Add(txtNote);
			this.Controls.Add(cmd_OK);
			this.Controls.Add(cmd_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportNote";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Report Note";
			this.Load += new EventHandler(ReportNote_Load);
			this.ResumeLayout(false);
		}
	}
}
