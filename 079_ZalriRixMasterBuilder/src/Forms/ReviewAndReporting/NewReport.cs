/*
 * Shows a dialog where the user picks how to start a report: use the wizard, browse, start blank,
 * or reopen a recent report. On load, it reads the user's recent-report list from a database row.
 * Each entry is split on a separator, checked against the file system, and grouped into Private,
 * Shared and Company sections, each headed by a label row. OK, Enter, double-click and Cancel set
 * ReturnType and then hide the form instead of closing it, so the caller reads ReturnType and
 * ReportTitle afterwards. GetRecentList turns the rows back into the stored list format.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Sage.ExtensionMethods;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	public class NewReport : Form
	{
		private System.ComponentModel.IContainer components;

		public enum eNewReportReturn { Blank, Browse, Recent, Wizard };

		private RadioButton rdoWizard;
		private RadioButton rdoBlank;
		private RadioButton rdoRecent;
		private Button btnCancel;
		private Button btnOK;
		private RadioButton rdoBrowse;
		private Panel panel1;
		private ListView listRecent;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private ColumnHeader columnHeader3;

		public eNewReportReturn ReturnType { get; set; }

		/// <summary>
		/// Holds the selected row's hidden Full Path column, which is the resolved report file path
		/// and not the title. Header rows carry an empty path.
		/// </summary>
		public string ReportTitle { get; set; }

		public NewReport()
		{
			InitializeComponent();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (rdoWizard.Checked)
			{
				ReturnType = eNewReportReturn.Wizard;
			}
			else if (rdoBlank.Checked)
			{
				ReturnType = eNewReportReturn.Blank;
			}
			else if (rdoRecent.Checked)
			{
				ReturnType = eNewReportReturn.Recent;
			}
			else if (rdoBrowse.Checked)
			{
				ReturnType = eNewReportReturn.Browse;
			}

			HideThisForm();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Cancel reports Blank, the same value as choosing a blank report; the button's
			// DialogResult is Cancel.
			ReturnType = eNewReportReturn.Blank;
			HideThisForm();
		}

		private void NewReport_Shown(object sender, EventArgs e)
		{
			this.EnsureVisible();

			// With no valid recent files, the Recent option cannot be chosen.
			if (listRecent.Items.Count == 0)
				rdoRecent.Enabled = false;
		}

		private void listRecent_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listRecent.SelectedItems.Count == 0)
				return;

			ReportTitle = listRecent.SelectedItems[0].SubItems[2].Text;
		}

		private void listRecent_DoubleClick(object sender, EventArgs e)
		{
			// Header rows have an empty path, so double-clicking a section label does nothing.
			if (ReportTitle == String.Empty)
				return;

			ReturnType = eNewReportReturn.Recent;
			HideThisForm();
		}

		private void rdoRecent_CheckedChanged(object sender, EventArgs e)
		{
			listRecent.Enabled = rdoRecent.Checked;
		}

		/// <summary>
		/// Walks the rows in order; each header row sets the prefix used for the rows under it. For
		/// example, header "Private" followed by row "    Sales" gives "private|Sales.rpf" plus the
		/// separator. Trim removes the indent that GetFileName added.
		/// </summary>
		internal string GetRecentList()
		{
			string ret = String.Empty;
			string tag = String.Empty;

			for (int i = 0; i < listRecent.Items.Count; i++)
			{
				if (listRecent.Items[i].Text == "Private")
					tag = "private|";
				else if (listRecent.Items[i].Text == "Company")
					tag = "company|";
				else if (listRecent.Items[i].Text == "Shared")
					tag = "shared|";
				else
				{
					string sItem = tag +
						listRecent.Items[i].SubItems[0].Text.Trim() + ".rpf" +
						GlobalValues.CHR165;

					ret += sItem;
				}
			}

			return ret;
		}

		internal void NewReport_Load(object sender, EventArgs e)
		{
			using (Connection oMCon = DatabaseConnection.singleton.Database.CreateConnection())
			{
				FormManager.Frm_Frm_Lod_Lite(this, false, false);

				// Stretches the list down to the button panel, leaving a 10-pixel gap scaled by
				// the DPI factor.
				listRecent.Height = panel1.Top - listRecent.Top -
					(int) (10 * GlobalConstants.dpiFactor);

				// The lookup key is "RPFLIST" plus the upper-cased user name, padded to 150
				// characters.
				string sRpfLst = MBString.Str_Pad_Wrd("RPFLIST" + GlobalConstants.CurUsr.ToUpper(), 150);
				string shareName = MiddleMan.GetField(oMCon, "MscTbl", "DtaLin", sRpfLst, "dtanme");

				// Old-style entries are full paths containing backslashes; new-style entries are
				// names prefixed with private|, shared| or company|.
				if (shareName.Contains("\\"))
				{
					// this allows for any recently accessed report to be in the list, including those
					// from previous versions where the list wasn't updated based on "spec" (private / shared / company)
					ProcessOldStyleList(shareName);
				}
				else
				{
					ProcessNewStyleList(shareName);
				}

				FormManager.Frm_Set_MinimumFormSize(this);
			}
		}

		private void ProcessOldStyleList(string rpfList)
		{
			List<string> privates = new List<string>();
			List<string> shared = new List<string>();
			List<string> company = new List<string>();

			while (rpfList.Length > 0)
			{
				// remove the \ from the fully qualified path to get us the RPF name only
				string file = MBString.Str_Nxt_Stx(ref rpfList, GlobalValues.CHR165).Trim();
				// Turns a full path into the new prefixed form so both list styles share the same
				// validation.
				file = UpdateFile(file);

				AddFileToList(file, ref privates, ref shared, ref company);
			}

			AddFilesToListView("Private", privates);
			AddFilesToListView("Shared", shared);
			AddFilesToListView("Company", company);
		}

		private string UpdateFile(string file)
		{
			// For example, "X:\Custom Reports\Sales.rpf" becomes "private|Sales.rpf"; any other
			// folder gives shared, so old entries never land in Company.
			string ret = file.Substring(file.LastIndexOf("\\") + 1);

			if (file.Contains("\\Custom Reports\\"))
				ret = "private|" + ret;
			else
				ret = "shared|" + ret;

			return ret;
		}

		private void ProcessNewStyleList(string rpfList)
		{
			List<string> privates = new List<string>();
			List<string> shared = new List<string>();
			List<string> company = new List<string>();

			while (rpfList.Length > 0)
			{
				string file = MBString.Str_Nxt_Stx(ref rpfList, GlobalValues.CHR165).Trim();
				AddFileToList(file, ref privates, ref shared, ref company);
			}

			AddFilesToListView("Private", privates);
			AddFilesToListView("Shared", shared);
			AddFilesToListView("Company", company);
		}

		/// <summary>
		/// Rewrites file in place into a full path. Any prefix other than private or company is
		/// treated as shared. Appends .rpf if it is missing and returns whether the file exists.
		/// </summary>
		private bool FileIsValid(ref string file)
		{
			// on entry, file is of the format [private|shared|company]|filename.
			// we need to make sure to translate the "private" (etc.) prefix to valid network path
			if (file.StartsWith("private"))
				file = PathHelper.UserCustomReportsFolderSQL(GlobalConstants.CurUsr) +
					file.Substring(file.IndexOf("|") + 1);
			else if (file.StartsWith("company"))
				file = PathHelper.CompanyCustomReportsFolder + 
                    file.Substring(file.IndexOf("|") + 1);
			else
				file = PathHelper.SharedCustomReportsFolder + 
                    file.Substring(file.IndexOf("|") + 1);

			if (!file.EndsWith(".rpf"))
				file += ".rpf";

			return FileIO.Exist(file);
		}

		private void AddFileToList(string file, ref List<string> privates, ref List<string> shared, ref List<string> company)
		{
			// The prefix is read before FileIsValid replaces the string with a path. Entries whose
			// file no longer exists are dropped.
			bool isPrivate = file.StartsWith("private");
			bool isCompany = file.StartsWith("company");

			if (FileIsValid(ref file))
			{
				if (isPrivate)
					privates.Add(file);
				else if (isCompany)
					company.Add(file);
				else
					shared.Add(file);
			}
		}

		private void AddFilesToListView(string type, List<string> files)
		{
			if (files.Count == 0)
				return;

			// The first row is the section label, with empty title and path columns.
			string[] info = new string[3];
			info[0] = type;
			info[1] = String.Empty;
			info[2] = String.Empty;

			listRecent.Items.Add(new ListViewItem(info));

			foreach (string f in files)
			{
				// The columns are the indented file name, the title read from the report file, and
				// the full path, which sits in a zero-width column.
				info[0] = GetFileName(f);
				info[1] = FileIO.GetReportTitle(f);
				info[2] = f;

				listRecent.Items.Add(new ListViewItem(info));
			}
		}

		private string GetFileName(string file)
		{
			string ret = file.Substring(file.LastIndexOf("\\") + 1);
			// Drops the last four characters, the ".rpf" extension, and indents the name under its
			// section header.
			ret = "    " + ret.Substring(0, ret.Length - 4);

			return ret;
		}

		private void rdo_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				btnOK.PerformClick();
			}
		}

		private void listBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				btnOK.PerformClick();
			}
		}

		/// <summary>
		/// Hides instead of closing so the form and its properties stay readable by the caller; the
		/// owner is activated first.
		/// </summary>
		private void HideThisForm()
		{
			if (Owner != null)
				Owner.Activate();

			Hide();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this.rdoWizard = new System.Windows.Forms.RadioButton();
            this.rdoBlank = new System.Windows.Forms.RadioButton();
            this.rdoRecent = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.rdoBrowse = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.listRecent = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdoWizard
            // 
            this.rdoWizard.AutoSize = true;
            this.rdoWizard.Checked = true;
            this.rdoWizard.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdoWizard.Location = new System.Drawing.Point(26, 21);
            this.rdoWizard.Name = "rdoWizard";
            this.rdoWizard.Size = new System.Drawing.Size(226, 19);
            this.rdoWizard.TabIndex = 0;
            this.rdoWizard.TabStop = true;
            this.rdoWizard.Text = "Create a new report using the wizard...";
            this.rdoWizard.UseVisualStyleBackColor = true;
            this.rdoWizard.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rdo_KeyPress);
            // 
            // rdoBlank
            // 
            this.rdoBlank.AutoSize = true;
            this.rdoBlank.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdoBlank.Location = new System.Drawing.Point(26, 71);
            this.rdoBlank.Name = "rdoBlank";
            this.rdoBlank.Size = new System.Drawing.Size(154, 19);
            this.rdoBlank.TabIndex = 2;
            this.rdoBlank.TabStop = true;
            this.rdoBlank.Text = "Start with a blank report.";
            this.rdoBlank.UseVisualStyleBackColor = true;
            this.rdoBlank.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rdo_KeyPress);
            // 
            // rdoRecent
            // 
            this.rdoRecent.AutoSize = true;
            this.rdoRecent.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdoRecent.Location = new System.Drawing.Point(26, 96);
            this.rdoRecent.Name = "rdoRecent";
            this.rdoRecent.Size = new System.Drawing.Size(137, 19);
            this.rdoRecent.TabIndex = 3;
            this.rdoRecent.TabStop = true;
            this.rdoRecent.Text = "Open a recent report:";
            this.rdoRecent.UseVisualStyleBackColor = true;
            this.rdoRecent.CheckedChanged += new System.EventHandler(this.rdoRecent_CheckedChanged);
            this.rdoRecent.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rdo_KeyPress);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(89, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(5, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // rdoBrowse
            // 
            this.rdoBrowse.AutoSize = true;
            this.rdoBrowse.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdoBrowse.Location = new System.Drawing.Point(26, 46);
            this.rdoBrowse.Name = "rdoBrowse";
            this.rdoBrowse.Size = new System.Drawing.Size(184, 19);
            this.rdoBrowse.TabIndex = 1;
            this.rdoBrowse.TabStop = true;
            this.rdoBrowse.Text = "Browse for an existing report...";
            this.rdoBrowse.UseVisualStyleBackColor = true;
            this.rdoBrowse.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.rdo_KeyPress);
            // 
            // panel1
            // 
            this.panel1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Location = new System.Drawing.Point(277, 362);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(193, 40);
            this.panel1.TabIndex = 5;
            // 
            // listRecent
            // 
            this.listRecent.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.listRecent.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listRecent.Enabled = false;
            this.listRecent.FullRowSelect = true;
            this.listRecent.GridLines = true;
            this.listRecent.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listRecent.Location = new System.Drawing.Point(26, 124);
            this.listRecent.MultiSelect = false;
            this.listRecent.Name = "listRecent";
            this.listRecent.Size = new System.Drawing.Size(418, 221);
            this.listRecent.TabIndex = 9;
            this.listRecent.UseCompatibleStateImageBehavior = false;
            this.listRecent.View = System.Windows.Forms.View.Details;
            this.listRecent.SelectedIndexChanged += new System.EventHandler(this.listRecent_SelectedIndexChanged);
            this.listRecent.DoubleClick += new System.EventHandler(this.listRecent_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "File Name";
            this.columnHeader1.Width = 142;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Report Title";
            this.columnHeader2.Width = 270;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Full Path";
            this.columnHeader3.Width = 0;
            // 
            // NewReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(470, 403);
            this.Controls.Add(this.listRecent);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.rdoBrowse);
            this.Controls.Add(this.rdoRecent);
            this.Controls.Add(this.rdoBlank);
            this.Controls.Add(this.rdoWizard);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(312, 340);
            this.Name = "NewReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Report Launch";
            this.Load += new System.EventHandler(this.NewReport_Load);
            this.Shown += new System.EventHandler(this.NewReport_Shown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion
	}
}
