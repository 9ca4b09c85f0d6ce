/*
 * Edits a field's user properties and access groups, or only the access groups of a menu or a menu
 * option, in one dialog. Loading splits GlobalConstants.DlgTxt into a menu number triple or a
 * table and field, reads the current settings and granted groups, and lists every group in grplst
 * with the granted ones checked. Saving writes the parent row (usrfld or usrmnu) and then replaces
 * all its access rows (fldacs or mnuacs) in one transaction. The mode flags,
 * GlobalConstants.DlgEdt and any Combo1 items must be set before the window loads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// The properties of what GlobalConstants.DlgTxt names, as FormManager opens it:
	/// - a field ("table.field"): the user's caption, prompt, required flag and default (usrfld),
	///   and the security groups that may change it (fldacs). GlobalConstants.DlgEdt tells the
	///   control: -1 a combo box (its items come in Combo1), 1 a check box, 0 a text box;
	/// - with IsMenuLevelSecurity, a menu (three two-character menu numbers): the security groups
	///   that may open it (usrmnu, mnuacs);
	/// - with IsOptionLevelSecurity, a menu option ("mscfld.key"): the security groups that may use
	///   it (usrfld, fldacs).
	/// The caller reads the field library again once the window closes.
	/// </summary>
	internal class FieldProperties : VbxForm
	{
		private static FieldProperties m_vb6FormDefInstance;
		/// <summary>
		/// Set only while the DefInstance getter builds a window, so that constructor call claims
		/// the shared slot.
		/// </summary>
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static FieldProperties DefInstance
		{
			get
			{
				// A disposed window is never handed out again; a fresh one is built in its place.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new FieldProperties();
					m_InitializingDefInstance = false;
					// Marks this window as the shared one, which HasInstance checks.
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

		public bool IsMenuLevelSecurity { get; set; }

		public bool IsOptionLevelSecurity { get; set; }

		/// <summary>
		/// The field is shown in a data (record number) box of its window.
		/// </summary>
		public bool IsDataControlTextbox { get; set; }

		/// <summary>
		/// The default of a combo box field, chosen among the combo's own items.
		/// </summary>
		public ComboBox Combo1;

		private Label lblCaption;
		private VbxTextBox txtCaption;
		private Label lblPrompt;
		private VbxTextBox txtPrompt;
		private CheckBox chkRequired;
		private Label lblDefault;
		private VbxTextBox txtDefault;
		private CheckBox chkDefault;
		private Label lblGroups;
		private CheckedListBox lstGroups;
		private Button btnSave;
		private Button btnCancel;

		/// <summary>
		/// Filled by the load handler and used as record keys by Save, so Save depends on the load
		/// having run.
		/// </summary>
		private string _table = string.Empty;
		private string _field = string.Empty;
		private int _menu1;
		private int _menu2;
		private int _menu3;

		public FieldProperties()
		{
			// A window made with new elsewhere leaves the shared slot untouched.
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblCaption = new Label();
			this.txtCaption = new VbxTextBox();
			this.lblPrompt = new Label();
			this.txtPrompt = new VbxTextBox();
			this.chkRequired = new CheckBox();
			this.lblDefault = new Label();
			this.txtDefault = new VbxTextBox();
			this.chkDefault = new CheckBox();
			this.Combo1 = new ComboBox();
			this.lblGroups = new Label();
			this.lstGroups = new CheckedListBox();
			this.btnSave = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.lblCaption.Location = new Point(8, 11);
			this.lblCaption.Size = new Size(90, 17);
			this.lblCaption.Text = "Caption";
			this.txtCaption.Location = new Point(104, 8);
			this.txtCaption.Name = "txtCaption";
			this.txtCaption.Size = new Size(232, 20);
			this.txtCaption.TabIndex = 0;

			this.lblPrompt.Location = new Point(8, 37);
			this.lblPrompt.Size = new Size(90, 17);
			this.lblPrompt.Text = "Prompt";
			this.txtPrompt.Location = new Point(104, 34);
			this.txtPrompt.Name = "txtPrompt";
			this.txtPrompt.Size = new Size(232, 20);
			this.txtPrompt.TabIndex = 1;

			this.lblDefault.Location = new Point(8, 63);
			this.lblDefault.Size = new Size(90, 17);
			this.lblDefault.Text = "Default";
			this.txtDefault.Location = new Point(104, 60);
			this.txtDefault.Name = "txtDefault";
			this.txtDefault.Size = new Size(232, 20);
			this.txtDefault.TabIndex = 2;
			this.Combo1.DropDownStyle = ComboBoxStyle.DropDownList;
			this.Combo1.Location = new Point(104, 60);
			this.Combo1.Name = "Combo1";
			this.Combo1.Size = new Size(232, 21);
			this.Combo1.TabIndex = 2;
			this.Combo1.Visible = false;
			this.chkDefault.Location = new Point(104, 60);
			this.chkDefault.Name = "chkDefault";
			this.chkDefault.Size = new Size(232, 20);
			this.chkDefault.TabIndex = 2;
			this.chkDefault.Text = "Checked";
			this.chkDefault.Visible = false;

			this.chkRequired.Location = new Point(104, 86);
			this.chkRequired.Name = "chkRequired";
			this.chkRequired.Size = new Size(232, 20);
			this.chkRequired.TabIndex = 3;
			this.chkRequired.Text = "Required";

			this.lblGroups.Location = new Point(8, 114);
			this.lblGroups.Size = new Size(328, 17);
			this.lblGroups.Text = "Security groups with access (none checked: everyone)";
			this.lstGroups.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lstGroups.CheckOnClick = true;
			this.lstGroups.IntegralHeight = false;
			this.lstGroups.Location = new Point(8, 134);
			this.lstGroups.Name = "lstGroups";
			this.lstGroups.Size = new Size(328, 140);
			this.lstGroups.TabIndex = 4;

			this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSave.Location = new Point(180, 282);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 25);
			this.btnSave.TabIndex = 5;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new EventHandler(this.btnSave_Click);

			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(261, 282);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;

			this.AcceptButton = this.btnSave;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(344, 315);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.txtCaption);
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.txtPrompt);
			this.Controls.Add(this.lblDefault);
			this.Controls.Add(this.txtDefault);
			this.Controls.Add(this.Combo1);
			this.Controls.Add(this.chkDefault);
			this.Controls.Add(this.chkRequired);
			this.Controls.Add(this.lblGroups);
			this.Controls.Add(this.lstGroups);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FieldProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Field Properties";
			this.Load += new EventHandler(this.FieldProperties_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// True in either security mode, where caption, prompt, required flag and default are
		/// neither shown nor saved.
		/// </summary>
		private bool IsSecurityOnly
		{
			get { return this.IsMenuLevelSecurity || this.IsOptionLevelSecurity; }
		}

		private void FieldProperties_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			string key = GlobalConstants.DlgTxt;
			List<int> groups;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (this.IsMenuLevelSecurity)
				{
					// Key "010203" gives menus 1, 2 and 3; the third number takes everything from
					// position 4 on, not just two characters.
					this._menu1 = (int)MBString.Str_Num_Val(key.Substring(0, Math.Min(key.Length, 2)));
					this._menu2 = (int)MBString.Str_Num_Val(key.Length > 2 ? key.Substring(2, Math.Min(key.Length - 2, 2)) : string.Empty);
					this._menu3 = (int)MBString.Str_Num_Val(key.Length > 4 ? key.Substring(4) : string.Empty);
					this.Text = "Menu Security " + this._menu1 + "-" + this._menu2 + "-" + this._menu3;
					groups = Security.GetSecurityGroupsForMenu(connection, this._menu1, this._menu2, this._menu3);
				}
				else
				{
					// Key "cust.name" gives table "cust" and field "name"; without a dot the whole
					// key is the table and the field is empty.
					int dot = key.IndexOf('.');
					this._table = dot < 0 ? key.Trim() : key.Substring(0, dot).Trim();
					this._field = dot < 0 ? string.Empty : key.Substring(dot + 1).Trim();
					groups = Security.GetSecurityGroupsForField(connection, this._table, this._field);

					MiddleMan.FldPrp properties = MiddleMan.Dbs_Get_Prp_New(key.Trim());
					string caption = DBFunctions.GetUserDefOrLocalizedDataIfExists(properties.FldDsc, properties.UsrDsc, properties.CanDsc);
					this.Text = (this.IsOptionLevelSecurity ? "Option Security - " : "Field Properties - ") + caption;
					if (!this.IsSecurityOnly)
					{
						this.txtCaption.Text = caption;
						// A non-empty user prompt wins over the library prompt.
						this.txtPrompt.Text = properties.UsrPrm != null && properties.UsrPrm.Length > 0 ? properties.UsrPrm : properties.Prompt;
						// Checked if either the library or the user requires the field.
						this.chkRequired.Checked = properties.FldReq == 1 || properties.UsrReq == 1;
						// A field the library itself requires stays required.
						this.chkRequired.Enabled = properties.FldReq != 1;
						string defaultValue = properties.Defalt ?? string.Empty;
						if (GlobalConstants.DlgEdt == -1)
						{
							this.txtDefault.Visible = false;
							this.Combo1.Visible = true;
							// A combo's default is the number its item starts with ("2 - Closed"), as
							// ListBoxManager.Lst_Dft_Cmb reads it.
							for (int index = 0; index < this.Combo1.Items.Count && defaultValue.Length > 0; index++)
							{
								// A default of "2" selects "2 - Closed"; the first match wins, and
								// with no match or an empty default nothing is selected.
								if (ItemNumber(this.Combo1.Items[index].ToString()) == defaultValue.Trim())
								{
									this.Combo1.SelectedIndex = index;
									break;
								}
							}
						}
						else if (GlobalConstants.DlgEdt == 1)
						{
							this.txtDefault.Visible = false;
							this.chkDefault.Visible = true;
							// Any non-zero numeric default checks the box.
							this.chkDefault.Checked = MBString.Str_Num_Val(defaultValue) != 0;
						}
						else
						{
							this.txtDefault.Text = defaultValue;
							// A field length of zero or less falls back to the text box limit of
							// 32767.
							this.txtDefault.MaxLength = properties.FldLen > 0 ? properties.FldLen : 32767;
						}
					}
				}

				// All group numbers are read and the reader closed before the description lookups
				// reuse the connection.
				List<string> numbers = new List<string>();
				using (Command command = connection.CreateCommand())
				using (Reader reader = command.ExecuteQuery("SELECT [recnum] FROM [grplst] ORDER BY [recnum]"))
				{
					while (reader.Read())
					{
						numbers.Add(Convert.ToString(reader.Get(0)).Trim());
					}
				}
				foreach (string number in numbers)
				{
					int group = (int)MBString.Str_Num_Val(number);
					// A group is checked when the granted list already holds its number.
					this.lstGroups.Items.Add(new GroupItem(group, DBFunctions.Dbs_Red_Dsc(connection, "grplst", number)), groups.Contains(group));
				}
			}

			if (this.IsSecurityOnly)
			{
				foreach (Control control in new Control[] { this.lblCaption, this.txtCaption, this.lblPrompt, this.txtPrompt, this.lblDefault, this.txtDefault, this.Combo1, this.chkDefault, this.chkRequired })
				{
					control.Visible = false;
				}
				// With lblGroups at 114 the shift is 106, so the label moves to 8, the list to 28,
				// and the list grows 106 taller into the space of the hidden controls.
				int shift = this.lblGroups.Top - 8;
				this.lblGroups.Top -= shift;
				this.lstGroups.Top -= shift;
				this.lstGroups.Height += shift;
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// With nothing checked, hasgrp becomes 0 and no access rows remain, which the label
			// shows as open to everyone.
			List<int> groups = new List<int>();
			foreach (GroupItem item in this.lstGroups.CheckedItems)
			{
				groups.Add(item.Number);
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Transaction transaction = connection.BeginTransaction())
			{
				// Menu mode keys usrmnu by menu_1 to menu_3; field and option modes key usrfld by
				// tblnam and fldnme.
				string parentTable = this.IsMenuLevelSecurity ? "usrmnu" : "usrfld";
				string childTable = this.IsMenuLevelSecurity ? "mnuacs" : "fldacs";
				Dictionary<string, string> keys = new Dictionary<string, string>();
				if (this.IsMenuLevelSecurity)
				{
					keys.Add("menu_1", this._menu1.ToString());
					keys.Add("menu_2", this._menu2.ToString());
					keys.Add("menu_3", this._menu3.ToString());
				}
				else
				{
					keys.Add("tblnam", this._table);
					keys.Add("fldnme", this._field);
				}

				List<RecordDataInfo> data = new List<RecordDataInfo>();
				if (!this.IsSecurityOnly)
				{
					data.Add(new RecordDataInfo("usrdsc", this.txtCaption.Text.Trim()));
					data.Add(new RecordDataInfo("usrprm", this.txtPrompt.Text.Trim()));
					// A field the library requires stores 0 here, because its requirement already
					// comes from FldReq.
					data.Add(new RecordDataInfo("usrreq", this.chkRequired.Checked && this.chkRequired.Enabled ? "1" : "0"));
					string defaultValue;
					if (GlobalConstants.DlgEdt == -1)
					{
						// The leading number of the item is stored, so "2 - Closed" saves "2".
						defaultValue = this.Combo1.SelectedIndex >= 0 ? ItemNumber(this.Combo1.SelectedItem.ToString()) : string.Empty;
					}
					else if (GlobalConstants.DlgEdt == 1)
					{
						defaultValue = this.chkDefault.Checked ? "1" : "0";
					}
					else
					{
						defaultValue = this.txtDefault.Text.Trim();
					}
					data.Add(new RecordDataInfo("defalt", defaultValue));
					data.Add(new RecordDataInfo("hasgrp", groups.Count > 0 ? "1" : "0"));
				}
				else if (!this.IsMenuLevelSecurity)
				{
					data.Add(new RecordDataInfo("hasgrp", groups.Count > 0 ? "1" : "0"));
				}
				// Menu mode has no columns to update, so its parent row is only created, holding
				// just the key columns, when it is missing; this gives the access rows an _idnum
				// to point to.
				if (data.Count > 0)
				{
					MiddleMan.IsUpdatedRecord(transaction, parentTable, data, keys);
				}
				else if (!MiddleMan.RecordExists(transaction, parentTable, keys))
				{
					foreach (KeyValuePair<string, string> pair in keys)
					{
						data.Add(new RecordDataInfo(pair.Key, pair.Value));
					}
					string guid;
					MiddleMan.AddNewParentRecord(transaction, parentTable, data, out guid);
				}

				// Every old access row of this parent is deleted and one row is added per checked
				// group, so the saved groups replace the old ones entirely.
				string parentId = MiddleMan.GetField(transaction, parentTable, "_idnum", keys).Trim();
				MiddleMan.DeleteRecordNoFailure(transaction, childTable, parentId, "_idref");
				foreach (int group in groups)
				{
					List<RecordDataInfo> access = new List<RecordDataInfo>();
					access.Add(new RecordDataInfo("_idref", parentId));
					access.Add(new RecordDataInfo("grpnum", group.ToString()));
					MiddleMan.AddNewChildRecord(transaction, childTable, access);
				}
				// Nothing is kept unless the commit is reached, and the window closes only after
				// it.
				transaction.Commit();
			}
			this.Close();
		}

		/// <summary>
		/// Takes the text before the first space, after trimming, and passes it through
		/// Str_Num_Val, so "2 - Closed" and "02" both give "2".
		/// </summary>
		private static string ItemNumber(string item)
		{
			item = item.Trim();
			int space = item.IndexOf(' ');
			return MBString.Str_Num_Val(space > 0 ? item.Substring(0, space) : item).ToString();
		}

		/// <summary>
		/// A security group in the list: its number and description.
		/// </summary>
		private sealed class GroupItem
		{
			public GroupItem(int number, string description)
			{
				this.Number = number;
				this.Description = description;
			}

			public int Number { get; private set; }

			public string Description { get; private set; }

			/// <summary>
			/// This text is what the list shows, such as "3 - Managers", and it has the same
			/// number-first shape that ItemNumber reads.
			/// </summary>
			public override string ToString()
			{
				return this.Number.ToString() + " - " + this.Description;
			}
		}
	}
}
