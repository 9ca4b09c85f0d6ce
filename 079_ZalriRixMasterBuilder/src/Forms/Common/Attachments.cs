/*
 * Lets the user manage the attachment list held by a DropManager, which the caller hands in with
 * SetDropManager before showing the form. Every add, remove or relabel goes straight to the
 * DropManager, and the list view is then rebuilt from its records. The view keeps no state of its
 * own beyond each item's target path in Tag. Files picked in the Add dialog are wrapped as a file
 * drop and take the same route as files dragged onto the list or the window.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// The files attached to the record whose DropManager is set: add (from a file dialog or by
	/// dropping files here), open, describe and remove them. Changes stay in the DropManager and
	/// are written when the record is saved.
	/// </summary>
	internal class Attachments : VbxForm
	{
		private static Attachments m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static Attachments DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Attachments();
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

		/// <summary>
		/// True only when the shared window exists and the base form's HasDefInstance flag is on,
		/// which the DefInstance getter sets.
		/// </summary>
		public static bool HasInstance()
		{
			return m_vb6FormDefInstance != null && m_vb6FormDefInstance.HasDefInstance;
		}


		private DropManager _dropMan;

		private ListView lvwAttachments;
		private ColumnHeader colDescription;
		private ColumnHeader colFile;
		private ColumnHeader colAttachedBy;
		private ColumnHeader colDate;
		private Button btnAdd;
		private Button btnOpen;
		private Button btnRemove;
		private Button btnClose;

		public Attachments()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		/// <summary>
		/// Must be called before the form loads; without a DropManager the form closes itself on
		/// load.
		/// </summary>
		internal void SetDropManager(DropManager dropMan)
		{
			this._dropMan = dropMan;
		}

		private void InitializeComponent()
		{
			this.lvwAttachments = new ListView();
			this.colDescription = new ColumnHeader();
			this.colFile = new ColumnHeader();
			this.colAttachedBy = new ColumnHeader();
			this.colDate = new ColumnHeader();
			this.btnAdd = new Button();
			this.btnOpen = new Button();
			this.btnRemove = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();

			this.colDescription.Text = "Description";
			this.colDescription.Width = 200;
			this.colFile.Text = "File";
			this.colFile.Width = 260;
			this.colAttachedBy.Text = "Attached by";
			this.colAttachedBy.Width = 100;
			this.colDate.Text = "Date";
			this.colDate.Width = 80;

			this.lvwAttachments.AllowDrop = true;
			this.lvwAttachments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lvwAttachments.Columns.AddRange(new ColumnHeader[] { this.colDescription, this.colFile, this.colAttachedBy, this.colDate });
			this.lvwAttachments.FullRowSelect = true;
			this.lvwAttachments.HideSelection = false;
			this.lvwAttachments.LabelEdit = true;
			this.lvwAttachments.Location = new Point(8, 8);
			this.lvwAttachments.Name = "lvwAttachments";
			this.lvwAttachments.Size = new Size(664, 280);
			this.lvwAttachments.TabIndex = 0;
			this.lvwAttachments.View = View.Details;
			this.lvwAttachments.AfterLabelEdit += new LabelEditEventHandler(this.lvwAttachments_AfterLabelEdit);
			this.lvwAttachments.DoubleClick += new EventHandler(this.btnOpen_Click);
			this.lvwAttachments.DragEnter += new DragEventHandler(this.Attachments_DragEnter);
			this.lvwAttachments.DragDrop += new DragEventHandler(this.Attachments_DragDrop);

			Button[] buttons = { this.btnAdd, this.btnOpen, this.btnRemove, this.btnClose };
			string[] texts = { "Add...", "Open", "Remove", "Close" };
			for (int i = 0; i < buttons.Length; i++)
			{
				buttons[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				buttons[i].Location = new Point(352 + i * 81, 296);
				buttons[i].Name = "btn" + texts[i].TrimEnd('.');
				buttons[i].Size = new Size(75, 25);
				buttons[i].TabIndex = i + 1;
				buttons[i].Text = texts[i];
				buttons[i].UseVisualStyleBackColor = true;
			}
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			this.btnOpen.Click += new EventHandler(this.btnOpen_Click);
			this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
			this.btnClose.DialogResult = DialogResult.Cancel;

			this.AllowDrop = true;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(680, 329);
			this.Controls.Add(this.lvwAttachments);
			this.Controls.AddRange(buttons);
			this.MinimizeBox = false;
			this.Name = "Attachments";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Attachments";
			this.DragEnter += new DragEventHandler(this.Attachments_DragEnter);
			this.DragDrop += new DragEventHandler(this.Attachments_DragDrop);
			this.Load += new EventHandler(this.Attachments_Load);
			this.FormClosed += new FormClosedEventHandler(this.Attachments_FormClosed);
			this.ResumeLayout(false);
		}

		private void Attachments_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			if (this._dropMan == null)
			{
				this.Close();
				return;
			}
			// Stays true from load until FormClosed sets it back to false.
			this._dropMan.IsAttachmentsFormActive = true;
			if (!string.IsNullOrEmpty(this._dropMan.CommonNameOfOwnerTable))
			{
				this.Text = "Attachments - " + this._dropMan.CommonNameOfOwnerTable;
			}
			this.ShowAttachments();
		}

		private void Attachments_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (this._dropMan != null)
			{
				this._dropMan.IsAttachmentsFormActive = false;
			}
		}

		/// <summary>
		/// Lists the attachments not marked for removal; each item's Tag is its file path.
		/// </summary>
		private void ShowAttachments()
		{
			this.lvwAttachments.BeginUpdate();
			this.lvwAttachments.Items.Clear();
			foreach (AttachmentFile file in this._dropMan.AttachedRecords.Where(a => !a.IsDelete))
			{
				// An empty description falls back to the file name, so a target of
				// "C:\Docs\plan.pdf" shows as "plan.pdf".
				ListViewItem item = new ListViewItem(file.Description.Length > 0 ? file.Description : Path.GetFileName(file.Target));
				item.SubItems.Add(file.Target);
				item.SubItems.Add(file.AttachedBy);
				item.SubItems.Add(file.AttachedDate);
				item.Tag = file.Target;
				this.lvwAttachments.Items.Add(item);
			}
			this.lvwAttachments.EndUpdate();
			bool any = this.lvwAttachments.Items.Count > 0;
			// Open and Remove act on a selected item, so they are off when the list is empty.
			this.btnOpen.Enabled = any;
			this.btnRemove.Enabled = any;
		}

		private string SelectedTarget()
		{
			// Null when nothing is selected; when several are selected, only the first counts.
			return this.lvwAttachments.SelectedItems.Count > 0 ? (string)this.lvwAttachments.SelectedItems[0].Tag : null;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Multiselect = true;
				dialog.Title = "Attach Files";
				if (dialog.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				// The files go through the same path as files dropped on the window.
				DataObject data = new DataObject(DataFormats.FileDrop, dialog.FileNames);
				// Copy is given as both the allowed and the chosen effect, so the files reach the
				// DropManager as a copy drop.
				DragEventArgs args = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
				this.StoreDroppedFiles(args);
			}
		}

		private void Attachments_DragEnter(object sender, DragEventArgs e)
		{
			this._dropMan.SetEffect(ref e, true);
		}

		private void Attachments_DragDrop(object sender, DragEventArgs e)
		{
			this._dropMan.SetEffect(ref e, true);
			this.StoreDroppedFiles(e);
		}

		private void StoreDroppedFiles(DragEventArgs e)
		{
			this._dropMan.SetEffect(ref e, true);
			// The list is rebuilt only when the DropManager reports that the files were stored.
			if (this._dropMan.StoreFiles(e))
			{
				this.ShowAttachments();
			}
		}

		/// <summary>
		/// Opens the file with its program; a target kept relative lies in the company folder.
		/// </summary>
		private void btnOpen_Click(object sender, EventArgs e)
		{
			string target = this.SelectedTarget();
			if (target == null)
			{
				return;
			}
			// Rooted paths and anything containing "://" are used as they are; a target of
			// "Jobs\photo.jpg" becomes the company data folder joined with "Jobs\photo.jpg".
			string path = Path.IsPathRooted(target) || target.Contains("://") ? target : Path.Combine(PathHelper.CompanyDataFolderUNC, target);
			try
			{
				// Opens the file with the program the system associates with it; any failure is
				// logged and shown, and the form stays open.
				Process.Start(path);
			}
			catch (Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex);
				MBMessageBox.mbMsgBox("Unable to open " + path + ". " + ex.Message);
			}
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			string target = this.SelectedTarget();
			if (target == null)
			{
				return;
			}
			this._dropMan.Remove(target);
			// The list is rebuilt from the DropManager's records rather than by removing the item
			// here.
			this.ShowAttachments();
		}

		private void lvwAttachments_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// Label is null when the edit is cancelled, which leaves the description unchanged.
			if (e.Label == null)
			{
				return;
			}
			// The new text is trimmed and keyed by the item's target path; the list is not rebuilt
			// here.
			this._dropMan.EditAttachment((string)this.lvwAttachments.Items[e.Item].Tag, e.Label.Trim());
		}
	}
}
