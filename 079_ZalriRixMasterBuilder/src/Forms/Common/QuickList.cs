/*
 * Shows a field's stored quick list as a pick list and hands the picked entry back through the
 * shared dialog text. Load splits the request, reads the stored string once and fills the list
 * box. Select, double-click and Cancel each set the reply and close, while Add and Delete change
 * the list box and then rewrite the whole stored string through SaveList, keyed by the _listName
 * that Load set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// The quick list of a field: the entries kept in MscTbl.DtaLin under the upper-cased field name,
	/// CHR165 between them (as FormManager.Frm_Txt_Qlt reads them). It comes in as
	/// GlobalConstants.DlgTxt = "table.field" + tab + current text; the chosen entry goes back in
	/// GlobalConstants.DlgTxt, empty when none was chosen. Add and Delete change the stored list
	/// (FormManager turns them off for locked lists).
	/// </summary>
	internal class QuickList : VbxForm
	{
		private static QuickList m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static QuickList DefInstance
		{
			// m_InitializingDefInstance is true only while this getter builds the window, so the
			// constructor can tell it is the shared one and registers itself before
			// InitializeComponent runs.
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new QuickList();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public static bool HasInstance()
		{
			return m_vb6FormDefInstance != null && m_vb6FormDefInstance.HasDefInstance;
		}

		private string _listName = string.Empty;

		private ListBox lstEntries;
		private VbxTextBox txtEntry;
		private Button btnSelect;
		public Button btnAdd;
		public Button btnDelete;
		private Button btnCancel;

		public QuickList()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lstEntries = new ListBox();
			this.txtEntry = new VbxTextBox();
			this.btnSelect = new Button();
			this.btnAdd = new Button();
			this.btnDelete = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.lstEntries.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lstEntries.IntegralHeight = false;
			this.lstEntries.Location = new Point(8, 8);
			this.lstEntries.Name = "lstEntries";
			this.lstEntries.Size = new Size(328, 216);
			this.lstEntries.TabIndex = 0;
			this.lstEntries.DoubleClick += new EventHandler(this.btnSelect_Click);

			this.txtEntry.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtEntry.Location = new Point(8, 230);
			this.txtEntry.Name = "txtEntry";
			this.txtEntry.Size = new Size(328, 20);
			this.txtEntry.TabIndex = 1;

			this.btnSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSelect.Location = new Point(18, 258);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new Size(75, 25);
			this.btnSelect.TabIndex = 2;
			this.btnSelect.Text = "Select";
			this.btnSelect.UseVisualStyleBackColor = true;
			this.btnSelect.Click += new EventHandler(this.btnSelect_Click);

			this.btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnAdd.Location = new Point(99, 258);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new Size(75, 25);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "Add";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);

			this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnDelete.Location = new Point(180, 258);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new Size(75, 25);
			this.btnDelete.TabIndex = 4;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);

			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(261, 258);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

			this.AcceptButton = this.btnSelect;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(344, 291);
			this.Controls.Add(this.lstEntries);
			this.Controls.Add(this.txtEntry);
			this.Controls.Add(this.btnSelect);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuickList";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Quick List";
			this.Load += new EventHandler(this.QuickList_Load);
			this.ResumeLayout(false);
		}

		private void QuickList_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			string request = GlobalConstants.DlgTxt;
			// Takes the text before the first tab and leaves the rest in request; for
			// "cust.city\tParis" the list key is "CUST.CITY" and current is "Paris".
			this._listName = MBString.Str_Nxt_Str(1, ref request, "\t").ToUpper();
			string current = request.Trim();
			// Cleared at once, so any close that is not a Select with an entry picked hands back
			// an empty reply.
			GlobalConstants.DlgTxt = string.Empty;

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The separator is turned into a tab so the same splitter can walk the entries;
				// empty pieces, as from two separators in a row, are skipped.
				string entries = MiddleMan.GetField(connection, "MscTbl", "DtaLin", this._listName, "DtaNme").Replace(MBString.CHR165, "\t");
				while (entries.Length > 0)
				{
					string entry = MBString.Str_Nxt_Str(1, ref entries, "\t");
					if (entry.Length > 0)
					{
						this.lstEntries.Items.Add(entry);
					}
				}
			}
			this.txtEntry.Text = current;
			// FindString matches the start of an item, ignoring case, so "par" picks "Paris"; with
			// no match the first entry is picked, and an empty list keeps -1, selecting nothing.
			int index = current.Length > 0 ? this.lstEntries.FindString(current) : -1;
			if (index < 0 && this.lstEntries.Items.Count > 0)
			{
				index = 0;
			}
			this.lstEntries.SelectedIndex = index;
		}

		private void btnSelect_Click(object sender, EventArgs e)
		{
			if (this.lstEntries.SelectedItem == null)
			{
				return;
			}
			GlobalConstants.DlgTxt = this.lstEntries.SelectedItem.ToString();
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			GlobalConstants.DlgTxt = string.Empty;
			this.Close();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			// Tabs and the separator are taken out so the new entry cannot turn into several
			// entries when the list is saved and read back.
			string entry = this.txtEntry.Text.Trim().Replace("\t", " ").Replace(MBString.CHR165, string.Empty);
			if (entry.Length == 0)
			{
				MBMessageBox.mbMsgBox("Type the entry to add first.");
				this.txtEntry.Focus();
				return;
			}
			// FindStringExact ignores case, so "paris" next to "Paris" counts as already there and
			// is only selected.
			if (this.lstEntries.FindStringExact(entry) >= 0)
			{
				this.lstEntries.SelectedIndex = this.lstEntries.FindStringExact(entry);
				return;
			}
			this.lstEntries.Items.Add(entry);
			this.SaveList();
			this.lstEntries.SelectedIndex = this.lstEntries.FindStringExact(entry);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (this.lstEntries.SelectedItem == null)
			{
				return;
			}
			if (MBMessageBox.mbMsgBox("Do you want to delete " + this.lstEntries.SelectedItem.ToString() + " from the list?", MBMessageBox.mbYesNo) != MBMessageBox.mbYes)
			{
				return;
			}
			this.lstEntries.Items.RemoveAt(this.lstEntries.SelectedIndex);
			this.SaveList();
		}

		/// <summary>
		/// Rewrites the whole stored string from the list box in its shown order, with the
		/// separator only between entries; an emptied list is stored as an empty string.
		/// </summary>
		private void SaveList()
		{
			StringBuilder entries = new StringBuilder();
			foreach (object item in this.lstEntries.Items)
			{
				if (entries.Length > 0)
				{
					entries.Append(MBString.CHR165);
				}
				entries.Append(item.ToString());
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Transaction transaction = connection.BeginTransaction())
			{
				MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", entries.ToString(), this._listName, "dtanme");
				transaction.Commit();
			}
		}
	}
}
