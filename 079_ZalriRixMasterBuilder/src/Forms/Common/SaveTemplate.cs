/*
 * Lists the templates already stored for the current window and returns the name the user types or
 * picks, for the caller to store. On load, the result and the list are cleared, and the list is
 * refilled from the keys in tmplte that end in "~window". Save checks the name, asks before
 * reusing a listed name, and sets GlobalConstants.TmpNte. Cancel or any other close leaves TmpNte
 * empty.
 */
using System;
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
	/// Names a template to save for the window named in GlobalConstants.TmpltFrm (File > Save as
	/// Template; FormManager.Frm_Sve_Tmp stores it in tmplte under "name~window"). The name comes
	/// back in GlobalConstants.TmpNte, empty when cancelled. The templates already saved for the
	/// window are listed, so one can be picked to replace it.
	/// </summary>
	internal class SaveTemplate : VbxForm
	{
		/// <summary>
		/// Shared window handed out by DefInstance; a new one is made after the old one is
		/// disposed.
		/// </summary>
		private static SaveTemplate m_vb6FormDefInstance;

		private Label lblName;
		private TextBox txtName;
		private ListBox lstTemplates;
		private Button btnSave;
		private Button btnCancel;

		public static SaveTemplate DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new SaveTemplate();
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public SaveTemplate()
		{
			InitializeComponent();
		}

		private void SaveTemplate_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			// Cleared first, so closing the window without Save returns an empty name.
			GlobalConstants.TmpNte = string.Empty;
			txtName.Text = string.Empty;
			lstTemplates.Items.Clear();
			// For window frmCus the suffix is "~frmCus". It is matched upper-cased, so a stored
			// key "Monthly~FRMCUS" still counts.
			string suffix = "~" + GlobalConstants.TmpltFrm;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("suffix", suffix.ToUpper());
				// Trailing blanks are trimmed before the comparison, so padded keys still end in
				// the suffix.
				using (Reader reader = command.ExecuteQuery("SELECT [dtanme] FROM [tmplte] WHERE UPPER(RTRIM([dtanme])) LIKE '%' + @suffix"))
				{
					while (reader.Read())
					{
						// Example: key "Monthly~frmCus" has length 14 and the suffix has length 7,
						// so Substring(0, 7) lists "Monthly".
						string key = reader.GetString(0).TrimEnd();
						lstTemplates.Items.Add(key.Substring(0, key.Length - suffix.Length));
					}
				}
			}
		}

		private void lstTemplates_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Copies a picked name into the box, so saving it replaces that template.
			if (lstTemplates.SelectedItem != null) txtName.Text = lstTemplates.SelectedItem.ToString();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			string name = txtName.Text.Trim();
			if (name.Length == 0)
			{
				MBMessageBox.mbMsgBox("Unable to save. Enter a name for the template.");
				return;
			}
			// "~" separates the name from the window in the stored key.
			if (name.IndexOf('~') >= 0)
			{
				MBMessageBox.mbMsgBox("Unable to save. A template name cannot contain ~.");
				return;
			}
			// Items.Contains compares the exact string, so only an identical listed name asks for
			// replacement. Answering No keeps the window open.
			if (lstTemplates.Items.Contains(name)
				&& MBMessageBox.mbMsgBox("The template " + name + " already exists.\n\nDo you want to replace it?", MBMessageBox.mbYesNo) != MBMessageBox.mbYes)
			{
				return;
			}
			// Set only after every check passes, just before closing.
			GlobalConstants.TmpNte = name;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			GlobalConstants.TmpNte = string.Empty;
			Close();
		}

		private void InitializeComponent()
		{
			lblName = new Label();
			txtName = new TextBox();
			lstTemplates = new ListBox();
			btnSave = new Button();
			btnCancel = new Button();
			this.SuspendLayout();
			lblName.AutoSize = true;
			lblName.Location = new Point(12, 15);
			lblName.Text = "Template name";
			txtName.Location = new Point(110, 12);
			txtName.MaxLength = 100;
			txtName.Size = new Size(220, 20);
			txtName.TabIndex = 0;
			lstTemplates.IntegralHeight = false;
			lstTemplates.Location = new Point(12, 40);
			lstTemplates.Size = new Size(318, 140);
			lstTemplates.TabIndex = 1;
			lstTemplates.SelectedIndexChanged += new EventHandler(lstTemplates_SelectedIndexChanged);
			btnSave.Location = new Point(174, 190);
			btnSave.Size = new Size(75, 25);
			btnSave.TabIndex = 2;
			btnSave.Text = "&Save";
			btnSave.Click += new EventHandler(btnSave_Click);
			btnCancel.Location = new Point(255, 190);
			btnCancel.Size = new Size(75, 25);
			btnCancel.TabIndex = 3;
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);
			this.AcceptButton = btnSave;
			this.CancelButton = btnCancel;
			this.ClientSize = new Size(342, 227);
			this.Controls.AddRange(new Control[] { lblName, txtName, lstTemplates, btnSave, btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveTemplate";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Save as Template";
			this.Load += new EventHandler(SaveTemplate_Load);
			this.ResumeLayout(false);
		}
	}
}
