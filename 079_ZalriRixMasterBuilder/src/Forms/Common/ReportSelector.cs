/*
 * Shows a modal list of file paths and returns the one the user picks. Each subclass supplies only
 * the paths through GetFiles. The base form loads them when it opens and shows them by file name.
 * Open or a double-click stores the chosen path in SelectedFile and closes the window. Cancel
 * clears SelectedFile before closing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.PathUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Lists the files of one kind that the current user can open (their own, the company's and
	/// the system's, as PathHelper finds them) and hands back the full path of the one chosen in
	/// SelectedFile; it stays empty when the window is closed without a choice.
	/// </summary>
	internal abstract class FileSelectorBase : VbxForm
	{
		private ListBox lstFiles;
		private Button cmd_Open;
		private Button cmd_Cancel;

		public string SelectedFile { get; private set; } = string.Empty;

		protected FileSelectorBase(string caption)
		{
			InitializeComponent();
			this.Text = caption;
		}

		// The full paths to offer.
		protected abstract string[] GetFiles();

		private void FileSelector_Load(object sender, EventArgs e)
		{
			string[] files = GetFiles();
			// Only the file name is compared, ignoring case, so the list reads alphabetically no
			// matter which folder each path comes from.
			Array.Sort(files, (x, y) => string.Compare(Path.GetFileName(x), Path.GetFileName(y), StringComparison.OrdinalIgnoreCase));
			lstFiles.DisplayMember = "Name";
			foreach (string file in files)
			{
				lstFiles.Items.Add(new FileItem(file));
			}
			// Selecting the first entry lets Enter, the AcceptButton, open it at once. An empty
			// list leaves nothing selected.
			if (lstFiles.Items.Count > 0) lstFiles.SelectedIndex = 0;
		}

		private void cmd_Open_Click(object sender, EventArgs e)
		{
			FileItem item = lstFiles.SelectedItem as FileItem;
			// With no selection, SelectedFile keeps its value and the window stays open.
			if (item == null) return;
			SelectedFile = item.Path;
			Close();
		}

		private void cmd_Cancel_Click(object sender, EventArgs e)
		{
			SelectedFile = string.Empty;
			Close();
		}

		private sealed class FileItem
		{
			public FileItem(string path) { Path = path; }
			public string Path { get; }
			/// <summary>
			/// The list shows this name through DisplayMember, while Path supplies the value for
			/// SelectedFile.
			/// </summary>
			public string Name { get { return System.IO.Path.GetFileName(Path); } }
		}

		private void InitializeComponent()
		{
			lstFiles = new ListBox();
			cmd_Open = new Button();
			cmd_Cancel = new Button();
			this.SuspendLayout();
			lstFiles.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lstFiles.IntegralHeight = false;
			lstFiles.Location = new Point(12, 12);
			lstFiles.Name = "lstFiles";
			lstFiles.Size = new Size(340, 300);
			lstFiles.TabIndex = 0;
			lstFiles.DoubleClick += new EventHandler(cmd_Open_Click);
			cmd_Open.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cmd_Open.Location = new Point(196, 320);
			cmd_Open.Size = new Size(75, 25);
			cmd_Open.TabIndex = 1;
			cmd_Open.Text = "&Open";
			cmd_Open.Click += new EventHandler(cmd_Open_Click);
			cmd_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cmd_Cancel.Location = new Point(277, 320);
			cmd_Cancel.Size = new Size(75, 25);
			cmd_Cancel.TabIndex = 2;
			cmd_Cancel.Text = "Cancel";
			cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
			this.AcceptButton = cmd_Open;
			this.CancelButton = cmd_Cancel;
			this.ClientSize = new Size(364, 357);
			this.Controls.AddRange(new Control[] { lstFiles, cmd_Open, cmd_Cancel });
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Load += new EventHandler(FileSelector_Load);
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// Picks a report (.rpf) to open.
	/// </summary>
	internal class ReportSelector : FileSelectorBase
	{
		public ReportSelector() : base("Open Report") { this.Name = "ReportSelector"; }

		protected override string[] GetFiles()
		{
			return PathHelper.GetReportsAsArray(GlobalConstants.CurUsr);
		}
	}

	/// <summary>
	/// Picks a form design to open.
	/// </summary>
	internal class FormDesignSelector : FileSelectorBase
	{
		public FormDesignSelector() : base("Open Form Design") { this.Name = "FormDesignSelector"; }

		protected override string[] GetFiles()
		{
			return PathHelper.GetReportFormsAsArray(GlobalConstants.CurUsr, "*.*");
		}
	}
}
