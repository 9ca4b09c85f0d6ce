/*
 * Searches the report files PathHelper returns for the current user. It lists those whose title
 * and file name together contain every typed word, and opens the report printing screen for the
 * one chosen. btnFind_Click reads each title through ReportTitle. btnOpen_Click sets RptMn1 to
 * RptMn3 from the chosen file name before showing ReportPrinting.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	/// <summary>
	/// Report Finder (13-8): finds the reports the user can run whose title or file name holds
	/// the words typed, and opens the report printing screen of the chosen report's menu. The
	/// title is the first line of the report file (the second after a "[Version" line), as the
	/// report lists read it; the first six digits of the file name are its menu.
	/// </summary>
	public class ReportFinderAdv : VbxForm
	{
		private static ReportFinderAdv m_vb6FormDefInstance;

		public static ReportFinderAdv DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new ReportFinderAdv();
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		private Label lblFind;
		private TextBox txtFind;
		private Button btnFind;
		private ListView lstReports;
		private Button btnOpen;
		private Button btnClose;

		public ReportFinderAdv()
		{
			InitializeComponent();
		}

		private static string ReportTitle(string reportFile)
		{
			using (GenReader reader = new GenReader(reportFile))
			{
				// An empty file gives an empty title rather than null.
				string title = reader.ReadLine() ?? string.Empty;
				// Only one leading version line is skipped.
				if (title.IndexOf("[Version") > -1)
				{
					title = reader.ReadLine() ?? string.Empty;
				}
				return title.Trim();
			}
		}

		private void btnFind_Click(object sender, EventArgs e)
		{
			lstReports.Items.Clear();
			// Both sides are upper-cased, so matching ignores case. Empty text gives no words, and
			// TrueForAll on an empty array is true, so every readable report is listed.
			string[] words = txtFind.Text.Trim().ToUpper().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			Cursor.Current = Cursors.WaitCursor;
			foreach (string reportFile in PathHelper.GetReportsAsArray(GlobalConstants.CurUsr))
			{
				string title;
				try
				{
					title = ReportTitle(reportFile);
				}
				catch (IOException)
				{
					// An unreadable file is skipped so it doesn't stop the search.
					continue;
				}
				string fileName = Path.GetFileName(reportFile);
				// Joining with a space lets each word match in either the title or the file name.
				string searched = (title + " " + fileName).ToUpper();
				if (Array.TrueForAll(words, word => searched.Contains(word)))
				{
					ListViewItem item = new ListViewItem(title);
					item.SubItems.Add(fileName);
					// btnOpen_Click reads the file name back from Tag.
					item.Tag = fileName;
					lstReports.Items.Add(item);
				}
			}
			Cursor.Current = Cursors.Default;
			btnOpen.Enabled = lstReports.Items.Count > 0;
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			// Double-click is wired here too and can fire with nothing selected.
			if (lstReports.SelectedItems.Count == 0) return;
			string fileName = (string)lstReports.SelectedItems[0].Tag;
			// Names shorter than six characters are refused before Substring could throw.
			if (fileName.Length < 6 || MBString.Str_Not_Ins(0, fileName.Substring(0, 6), "0123456789"))
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("The report " + fileName + " is not attached to a menu. Open it from 13-3 Report Writer or the custom reports list.");
				return;
			}
			// Each two-character pair sets one menu level: a name starting 130402 gives the pairs
			// 13, 04 and 02.
			GlobalConstants.RptMn1 = (int)MBString.Str_Num_Val(fileName.Substring(0, 2));
			GlobalConstants.RptMn2 = (int)MBString.Str_Num_Val(fileName.Substring(2, 2));
			GlobalConstants.RptMn3 = (int)MBString.Str_Num_Val(fileName.Substring(4, 2));
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.lblFind = new Label();
			this.txtFind = new TextBox();
			this.btnFind = new Button();
			this.lstReports = new ListView();
			this.btnOpen = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();
			this.lblFind.AutoSize = true;
			this.lblFind.Location = new Point(12, 15);
			this.lblFind.Text = "Find reports with";
			this.txtFind.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.txtFind.Location = new Point(110, 12);
			this.txtFind.Size = new Size(330, 20);
			this.txtFind.TabIndex = 0;
			this.btnFind.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnFind.Location = new Point(450, 10);
			this.btnFind.Size = new Size(75, 23);
			this.btnFind.TabIndex = 1;
			this.btnFind.Text = "&Find";
			this.btnFind.Click += new EventHandler(this.btnFind_Click);
			this.lstReports.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lstReports.Columns.Add("Report", 380);
			this.lstReports.Columns.Add("File", 120);
			this.lstReports.FullRowSelect = true;
			this.lstReports.HideSelection = false;
			this.lstReports.Location = new Point(12, 42);
			this.lstReports.MultiSelect = false;
			this.lstReports.Size = new Size(513, 280);
			this.lstReports.TabIndex = 2;
			this.lstReports.View = View.Details;
			this.lstReports.DoubleClick += new EventHandler(this.btnOpen_Click);
			this.btnOpen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOpen.Enabled = false;
			this.btnOpen.Location = new Point(369, 332);
			this.btnOpen.Size = new Size(75, 23);
			this.btnOpen.TabIndex = 3;
			this.btnOpen.Text = "&Open";
			this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(450, 332);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			this.AcceptButton = this.btnFind;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(537, 367);
			this.Controls.AddRange(new Control[] { this.lblFind, this.txtFind, this.btnFind, this.lstReports, this.btnOpen, this.btnClose });
			this.MinimizeBox = false;
			this.Name = "ReportFinderAdv";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "13-8 Report Finder";
			this.ResumeLayout(false);
		}
	}
}
