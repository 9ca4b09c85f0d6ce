/*
 * Edits a notes text in one shared window. Load titles the window from HeaderTableName and fills
 * the box from GlobalConstants.DlgTxt, on each load. Save writes the text back and sets NteEdt to
 * -1 as the sign of an edit before closing. Cancel closes through its DialogResult and writes
 * nothing. Callers should set DlgTxt and HeaderTableName before showing the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// The notes editor the windows share. The text comes in GlobalConstants.DlgTxt; Save puts the
	/// edited text back there and sets GlobalConstants.NteEdt to -1, Cancel leaves both as they were.
	/// </summary>
	internal class Notes : VbxForm
	{
		private static Notes m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static Notes DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Notes();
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


		/// <summary>
		/// The record's header table when the notes belong to a record with important notes; it
		/// names the window.
		/// </summary>
		public string HeaderTableName { get; set; } = string.Empty;

		private TextBox txtNotes;
		private Button btnSave;
		private Button btnCancel;

		public Notes()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.txtNotes = new TextBox();
			this.btnSave = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.txtNotes.AcceptsReturn = true;
			this.txtNotes.AcceptsTab = true;
			this.txtNotes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.txtNotes.Location = new Point(8, 8);
			this.txtNotes.Multiline = true;
			this.txtNotes.Name = "txtNotes";
			this.txtNotes.ScrollBars = ScrollBars.Vertical;
			this.txtNotes.Size = new Size(464, 300);
			this.txtNotes.TabIndex = 0;

			this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSave.Location = new Point(316, 318);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 25);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new EventHandler(this.btnSave_Click);

			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(397, 318);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;

			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(480, 351);
			this.Controls.Add(this.txtNotes);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.MinimizeBox = false;
			this.Name = "Notes";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Notes";
			this.Load += new EventHandler(this.Notes_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void Notes_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			this.Text = string.IsNullOrEmpty(this.HeaderTableName)
				? "Notes"
				: "Notes - " + DBFunctions.GetTableDescription(this.HeaderTableName);
			this.txtNotes.Text = GlobalConstants.DlgTxt ?? string.Empty;
			// Puts the caret at the end with nothing selected, so typing adds to the notes instead
			// of replacing them.
			this.txtNotes.SelectionStart = this.txtNotes.Text.Length;
			this.txtNotes.Focus();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			GlobalConstants.DlgTxt = this.txtNotes.Text;
			GlobalConstants.NteEdt = -1;
			this.Close();
		}
	}
}
