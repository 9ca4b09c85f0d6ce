/*
 * Lists, in sorted order, the templates stored for the current window. Select or a double-click
 * returns the picked name in GlobalConstants.DlgTxt and closes the form. Delete removes the picked
 * template's tmplte row in a transaction and then reloads the list from the database. Load clears
 * DlgTxt first, so Cancel or a plain close returns an empty name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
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
	/// Picks one of the templates saved for the window named in GlobalConstants.TmpltFrm (tmplte,
	/// keyed "name~window" by FormManager.Frm_Sve_Tmp). The chosen name comes back in
	/// GlobalConstants.DlgTxt, empty when none was chosen. A template can also be deleted here.
	/// </summary>
	internal class Templates : VbxForm
	{
		private static Templates m_vb6FormDefInstance;
		/// <summary>
		/// True only while the DefInstance getter runs the constructor, so the new form is recorded
		/// in m_vb6FormDefInstance while it is being built.
		/// </summary>
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static Templates DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Templates();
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
			// True only for a form made through DefInstance, the only place shown that sets
			// mHasDefInstance.
			return m_vb6FormDefInstance != null && m_vb6FormDefInstance.HasDefInstance;
		}


		private ListBox lstTemplates;
		private Button btnSelect;
		private Button btnDelete;
		private Button btnCancel;

		public Templates()
		{
			// A form built with plain new, outside DefInstance, is never recorded as the shared
			// one.
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lstTemplates = new ListBox();
			this.btnSelect = new Button();
			this.btnDelete = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.lstTemplates.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lstTemplates.IntegralHeight = false;
			this.lstTemplates.Location = new Point(8, 8);
			this.lstTemplates.Name = "lstTemplates";
			this.lstTemplates.Size = new Size(304, 240);
			this.lstTemplates.Sorted = true;
			this.lstTemplates.TabIndex = 0;
			this.lstTemplates.DoubleClick += new EventHandler(this.btnSelect_Click);

			this.btnSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSelect.Location = new Point(75, 256);
			this.btnSelect.Name = "btnSelect";
			this.btnSelect.Size = new Size(75, 25);
			this.btnSelect.TabIndex = 1;
			this.btnSelect.Text = "Select";
			this.btnSelect.UseVisualStyleBackColor = true;
			this.btnSelect.Click += new EventHandler(this.btnSelect_Click);

			this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnDelete.Location = new Point(156, 256);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new Size(75, 25);
			this.btnDelete.TabIndex = 2;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);

			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(237, 256);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;

			this.AcceptButton = this.btnSelect;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(320, 289);
			this.Controls.Add(this.lstTemplates);
			this.Controls.Add(this.btnSelect);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Templates";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Templates";
			this.Load += new EventHandler(this.Templates_Load);
			this.ResumeLayout(false);
		}

		private void Templates_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			GlobalConstants.DlgTxt = string.Empty;
			this.LoadTemplateNames();
		}

		/// <summary>
		/// The names of the templates saved for this window, without the "~window" part.
		/// </summary>
		private void LoadTemplateNames()
		{
			this.lstTemplates.Items.Clear();
			// Same lookup as the save dialog. Example: key "Monthly~frmCus" with suffix "~frmCus"
			// (length 7) lists "Monthly".
			string suffix = "~" + GlobalConstants.TmpltFrm;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("suffix", suffix.ToUpper());
				using (Reader reader = command.ExecuteQuery("SELECT [dtanme] FROM [tmplte] WHERE UPPER(RTRIM([dtanme])) LIKE '%' + @suffix"))
				{
					while (reader.Read())
					{
						string key = reader.GetString(0).TrimEnd();
						this.lstTemplates.Items.Add(key.Substring(0, key.Length - suffix.Length));
					}
				}
			}
			if (this.lstTemplates.Items.Count > 0)
			{
				// Selects the first name, so Enter or Select works at once.
				this.lstTemplates.SelectedIndex = 0;
			}
			// An empty list disables both buttons. The null checks in the handlers still cover a
			// double-click on an empty list.
			this.btnSelect.Enabled = this.lstTemplates.Items.Count > 0;
			this.btnDelete.Enabled = this.lstTemplates.Items.Count > 0;
		}

		private string TemplateKey(string name)
		{
			// Rebuilds the full "name~window" key, padded to 150 by MBString.Str_Pad_Wrd, in the
			// form the delete criteria use.
			return MBString.Str_Pad_Wrd(name + "~" + GlobalConstants.TmpltFrm, 150);
		}

		private void btnSelect_Click(object sender, EventArgs e)
		{
			if (this.lstTemplates.SelectedItem == null)
			{
				return;
			}
			GlobalConstants.DlgTxt = this.lstTemplates.SelectedItem.ToString();
			this.Close();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (this.lstTemplates.SelectedItem == null)
			{
				return;
			}
			// Read before the prompt, because the list is rebuilt after the delete.
			string name = this.lstTemplates.SelectedItem.ToString();
			if (MBMessageBox.mbMsgBox("Do you want to delete the template " + name + "?", MBMessageBox.mbYesNo) != MBMessageBox.mbYes)
			{
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Transaction transaction = connection.BeginTransaction())
			{
				Dictionary<string, string> criteria = new Dictionary<string, string>();
				criteria.Add("dtanme", this.TemplateKey(name));
				MiddleMan.DeleteRecord(transaction, "tmplte", criteria);
				// Committed before LoadTemplateNames runs, so the reload reads the table without
				// the deleted row.
				transaction.Commit();
			}
			this.LoadTemplateNames();
		}
	}
}
