/*
 * Creates a custom field for a table or edits an existing one. SetUDFManager supplies the manager
 * and, for an edit, the "table.field"; opened from a field's box, the form instead takes the field
 * from GlobalConstants.DlgTxt. Load decides between new and edit and fills the controls. Save
 * calls CreateField, which adds the column and writes udfdef and usrfld in one transaction before
 * refreshing caches and the manager, or UpdateField, which changes only caption, prompt and
 * required. FormClosed clears IsNewUDF and the field name, so both must be set again before the
 * next showing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Defines a new custom field of a table (IsNewUDF), or changes the caption, prompt and
	/// required flag of an existing one. A new field gets its column in the table's custom field
	/// table and its rows in udfdef (definition) and usrfld (caption), the way the program makes its
	/// own custom fields, and is added to the UDFManager, which then shows it.
	/// </summary>
	internal class UserDefinedFieldProperties : VbxForm
	{
		private static UserDefinedFieldProperties m_vb6FormDefInstance;
		/// <summary>
		/// True only while DefInstance runs the constructor, which then records itself as the
		/// shared form.
		/// </summary>
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static UserDefinedFieldProperties DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new UserDefinedFieldProperties();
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
		/// Codes written to udfdef.fldtyp. They are listed in the same order as the cmbType items,
		/// so item i maps to the code at index i.
		/// </summary>
		private const string TypeText = "C";
		private const string TypeNumber = "N";
		private const string TypeDate = "D";
		private const string TypeCheckBox = "X";

		/// <summary>
		/// Null when the form edits a field opened from its box; CreateField reads the table names
		/// and field count from it.
		/// </summary>
		private UDFManager _udfMan;
		/// <summary>
		/// "table.field" of the field being edited. Empty means a new field.
		/// </summary>
		private string _tableDotField = string.Empty;

		/// <summary>
		/// True to define a new field; reset after each showing.
		/// </summary>
		public bool IsNewUDF { get; set; }

		private Label lblCaption;
		private TextBox txtCaption;
		private Label lblPrompt;
		private TextBox txtPrompt;
		private Label lblType;
		private ComboBox cmbType;
		private Label lblLength;
		private NumericUpDown nudLength;
		private Label lblDecimals;
		private NumericUpDown nudDecimals;
		private CheckBox chkRequired;
		private Button btnSave;
		private Button btnCancel;

		public UserDefinedFieldProperties()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		internal void SetUDFManager(UDFManager udfMan)
		{
			this.SetUDFManager(udfMan, string.Empty);
		}

		/// <summary>
		/// The manager of the record's custom fields and, to edit one, its "table.field".
		/// </summary>
		internal void SetUDFManager(UDFManager udfMan, string tableDotField)
		{
			this._udfMan = udfMan;
			// Null is stored as empty, so the Length tests in Load and Save work without null
			// checks.
			this._tableDotField = tableDotField ?? string.Empty;
		}

		private void InitializeComponent()
		{
			this.lblCaption = new Label();
			this.txtCaption = new TextBox();
			this.lblPrompt = new Label();
			this.txtPrompt = new TextBox();
			this.lblType = new Label();
			this.cmbType = new ComboBox();
			this.lblLength = new Label();
			this.nudLength = new NumericUpDown();
			this.lblDecimals = new Label();
			this.nudDecimals = new NumericUpDown();
			this.chkRequired = new CheckBox();
			this.btnSave = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			Label[] labels = { this.lblCaption, this.lblPrompt, this.lblType, this.lblLength, this.lblDecimals };
			string[] texts = { "Caption:", "Prompt:", "Type:", "Length:", "Decimals:" };
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].AutoSize = true;
				labels[i].Location = new Point(12, 16 + i * 30);
				labels[i].Name = "lbl" + texts[i].TrimEnd(':');
				labels[i].Text = texts[i];
			}

			this.txtCaption.Location = new Point(100, 12);
			this.txtCaption.MaxLength = 50;
			this.txtCaption.Name = "txtCaption";
			this.txtCaption.Size = new Size(260, 20);
			this.txtCaption.TabIndex = 0;

			this.txtPrompt.Location = new Point(100, 42);
			this.txtPrompt.MaxLength = 100;
			this.txtPrompt.Name = "txtPrompt";
			this.txtPrompt.Size = new Size(260, 20);
			this.txtPrompt.TabIndex = 1;

			this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbType.Items.AddRange(new object[] { "Text", "Number", "Date", "Check box" });
			this.cmbType.Location = new Point(100, 72);
			this.cmbType.Name = "cmbType";
			this.cmbType.Size = new Size(140, 21);
			this.cmbType.TabIndex = 2;
			this.cmbType.SelectedIndexChanged += new EventHandler(this.cmbType_SelectedIndexChanged);

			this.nudLength.Location = new Point(100, 102);
			this.nudLength.Maximum = 255;
			this.nudLength.Minimum = 1;
			this.nudLength.Name = "nudLength";
			this.nudLength.Size = new Size(60, 20);
			this.nudLength.TabIndex = 3;
			this.nudLength.Value = 50;

			this.nudDecimals.Location = new Point(100, 132);
			this.nudDecimals.Maximum = 6;
			this.nudDecimals.Name = "nudDecimals";
			this.nudDecimals.Size = new Size(60, 20);
			this.nudDecimals.TabIndex = 4;

			this.chkRequired.AutoSize = true;
			this.chkRequired.Location = new Point(100, 162);
			this.chkRequired.Name = "chkRequired";
			this.chkRequired.TabIndex = 5;
			this.chkRequired.Text = "Required";

			this.btnSave.Location = new Point(204, 196);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 25);
			this.btnSave.TabIndex = 6;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new EventHandler(this.btnSave_Click);

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(285, 196);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;

			this.AcceptButton = this.btnSave;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(372, 232);
			this.Controls.AddRange(labels);
			this.Controls.AddRange(new Control[] { this.txtCaption, this.txtPrompt, this.cmbType, this.nudLength, this.nudDecimals,
				this.chkRequired, this.btnSave, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserDefinedFieldProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Custom Field Properties";
			this.Load += new EventHandler(this.UserDefinedFieldProperties_Load);
			this.FormClosed += new FormClosedEventHandler(this.UserDefinedFieldProperties_FormClosed);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void UserDefinedFieldProperties_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			// Opened from a custom field's box (FormManager.Frm_Set_Prp) it edits the field named
			// in GlobalConstants.DlgTxt.
			if (!this.IsNewUDF && this._tableDotField.Length == 0 && GlobalConstants.DlgTxt.IndexOf('.') > 0)
			{
				this._tableDotField = GlobalConstants.DlgTxt;
			}
			// With neither a manager nor a field there is nothing to create or edit, so the form
			// closes at once.
			if (this._udfMan == null && this._tableDotField.Length == 0)
			{
				this.Close();
				return;
			}

			bool isNew = this.IsNewUDF || this._tableDotField.Length == 0;
			// Without a manager, the parent table comes from the custom field table, e.g. "cusudf"
			// taken from "cusudf.fld003".
			string parentTable = this._udfMan != null ? this._udfMan.ParentTable
				: MiddleMan.GetUDFParentTableName(this._tableDotField.Substring(0, this._tableDotField.IndexOf('.')));
			this.Text = (isNew ? "New Custom Field - " : "Custom Field Properties - ") + DBFunctions.GetTableDescription(parentTable);
			// Set before SelectedIndex changes below, because cmbType_SelectedIndexChanged reads
			// cmbType.Enabled. Type and size stay fixed once the column exists.
			this.cmbType.Enabled = isNew;
			this.nudLength.Enabled = isNew;
			this.nudDecimals.Enabled = isNew;
			if (isNew)
			{
				// Raises SelectedIndexChanged, which for Text enables Length and disables
				// Decimals.
				this.cmbType.SelectedIndex = 0;
				return;
			}

			MiddleMan.FldPrp fieldProperties = new MiddleMan.FldPrp();
			MiddleMan.Dbs_Get_Prp_New(this._tableDotField, ref fieldProperties);
			this.txtCaption.Text = fieldProperties.UsrDsc.Trim();
			this.txtPrompt.Text = fieldProperties.UsrPrm.Trim();
			this.chkRequired.Checked = fieldProperties.UsrReq == 1;
			// A type code not in the list falls back to Text.
			this.cmbType.SelectedIndex = Array.IndexOf(new[] { TypeText, TypeNumber, TypeDate, TypeCheckBox }, fieldProperties.FldTyp) is int index && index >= 0 ? index : 0;
			// Clamped because NumericUpDown.Value throws outside its range. Example: a length of 0
			// becomes 1.
			this.nudLength.Value = Math.Max(this.nudLength.Minimum, Math.Min(this.nudLength.Maximum, fieldProperties.FldLen));
			this.nudDecimals.Value = Math.Max(0, Math.Min(this.nudDecimals.Maximum, fieldProperties.FldDec));
		}

		private void UserDefinedFieldProperties_FormClosed(object sender, FormClosedEventArgs e)
		{
			this.IsNewUDF = false;
			this._tableDotField = string.Empty;
		}

		private string SelectedType()
		{
			// Math.Max maps no selection (-1) to Text.
			return new[] { TypeText, TypeNumber, TypeDate, TypeCheckBox }[Math.Max(0, this.cmbType.SelectedIndex)];
		}

		private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
		{
			string type = this.SelectedType();
			// In edit mode cmbType is disabled, so both size boxes stay disabled whatever the
			// type.
			this.nudLength.Enabled = this.cmbType.Enabled && (type == TypeText || type == TypeNumber);
			this.nudDecimals.Enabled = this.cmbType.Enabled && type == TypeNumber;
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			string caption = this.txtCaption.Text.Trim();
			if (caption.Length == 0)
			{
				MBMessageBox.mbMsgBox("You need to enter a caption for the custom field.");
				this.txtCaption.Focus();
				return;
			}

			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Same test Load uses to choose between new and edit.
					if (this.IsNewUDF || this._tableDotField.Length == 0)
					{
						this.CreateField(connection, caption);
					}
					else
					{
						this.UpdateField(connection, caption);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure is logged and shown, and the form stays open so the user can try
				// again.
				Sage.Diagnostics.Log.Exception(ex);
				MBMessageBox.mbMsgBox("Unable to save the custom field. " + ex.Message);
				return;
			}

			// Set only after a successful save. An edit opened without a manager skips this step.
			if (this._udfMan != null)
			{
				this._udfMan.SavedProperties = true;
				this._udfMan.RedisplayCustomFieldEntry = true;
			}
			this.Close();
		}

		/// <summary>
		/// The first free name fld001, fld002 ... of the custom field table, deleted fields kept
		/// in history included.
		/// </summary>
		private static string NewFieldName(Connection connection, string udfTable)
		{
			// Tries fld001 to fld999; ToString("000") turns 7 into "007". A name is taken when
			// udfdef has a row for it or CustomFieldNameExistsNotDeleted reports it. Example: with
			// fld001 and fld002 taken, fld003 is returned.
			for (int number = 1; number < 1000; number++)
			{
				string name = "fld" + number.ToString("000");
				Dictionary<string, string> criteria = new Dictionary<string, string>();
				criteria.Add("tblnam", udfTable);
				criteria.Add("fldnme", name);
				if (MiddleMan.GetField(connection, "udfdef", "fldnme", criteria).Trim().Length == 0 &&
					!MiddleMan.CustomFieldNameExistsNotDeleted(connection, udfTable, name))
				{
					return name;
				}
			}
			// Reached only after all 999 names are taken. Save's catch shows this message.
			throw new InvalidOperationException("The table has no free custom field names left.");
		}

		private void CreateField(Connection connection, string caption)
		{
			string udfTable = this._udfMan.UDFTable;
			string parentTable = this._udfMan.ParentTable;
			string type = this.SelectedType();
			// Length counts only for Text and Number and decimals only for Number; every other
			// type stores 0.
			int length = type == TypeText || type == TypeNumber ? (int)this.nudLength.Value : 0;
			int decimals = type == TypeNumber ? (int)this.nudDecimals.Value : 0;
			// Chosen before the transaction, using the same connection.
			string fieldName = NewFieldName(connection, udfTable);

			int menu1, menu2, menu3;
			// The parent table's menu numbers are stored as rptmn1 to rptmn3 below.
			Security.GetMenuNumbersFromTableName(parentTable, out menu1, out menu2, out menu3);

			using (Transaction transaction = connection.BeginTransaction())
			{
				switch (type)
				{
					case TypeNumber:
						transaction.AddUDFColumn("dbo", parentTable, udfTable, fieldName, UDFDataType.Numeric, 0, length, decimals, null, null, null);
						break;
					case TypeDate:
						transaction.AddUDFColumn("dbo", parentTable, udfTable, fieldName, UDFDataType.Date, 1, null, null, null, null, null);
						break;
					case TypeCheckBox:
						// A check box is a numeric column of length 1 with 0 decimals. It is the
						// only case that passes 0 and 1 in the last two arguments.
						transaction.AddUDFColumn("dbo", parentTable, udfTable, fieldName, UDFDataType.Numeric, 0, 1, 0, null, 0, 1);
						break;
					default:
						transaction.AddUDFColumn("dbo", parentTable, udfTable, fieldName, UDFDataType.Text, 1, length, null, null, null, null);
						break;
				}

				// Both udfdef and usrfld rows are written under this same table-and-field key.
				Dictionary<string, string> wherePredicates = new Dictionary<string, string>();
				wherePredicates.Add("tblnam", udfTable);
				wherePredicates.Add("fldnme", fieldName);

				string tab = GlobalConstants.CrtTab;
				// Names and values are CrtTab-separated lists in the same order, each ending with
				// a separator. The 14 names here must stay matched to the 14 values on the next
				// line.
				string udfdefFields = "fldtyp" + tab + "fldlen" + tab + "flddec" + tab + "relfld" + tab + "tbldsc" + tab +
					"rptmn1" + tab + "rptmn2" + tab + "rptmn3" + tab + "xmltag" + tab + "fldnum" + tab + "qwklst" + tab +
					"usredt" + tab + "delfld" + tab + "clcexp" + tab;
				// Links the field to parent "._idnum" and strips spaces from the caption for
				// xmltag ("Credit Limit" becomes "CreditLimit"). fldnum is the manager's current
				// field count: with 3 fields it is 3, the same position AddUDF uses below.
				string udfdefData = type + tab + length + tab + decimals + tab + parentTable + "._idnum" + tab +
					DBFunctions.GetTableDescription(parentTable) + " Custom Fields" + tab +
					menu1 + tab + menu2 + tab + menu3 + tab + caption.Replace(" ", string.Empty) + tab +
					this._udfMan.UDFData.Count + tab + "0" + tab + "0" + tab + "0" + tab + "0" + tab;
				string usrfldFields = "usrdsc" + tab + "usrprm" + tab + "usrreq" + tab;
				string usrfldData = caption + tab + this.txtPrompt.Text.Trim() + tab + (this.chkRequired.Checked ? "1" : "0") + tab;

				// Both rows are written in the same transaction as the new column, so one commit
				// covers all of it.
				MiddleMan.IsUpdatedRecord(transaction, "udfdef", udfdefFields, udfdefData, wherePredicates);
				MiddleMan.IsUpdatedRecord(transaction, "usrfld", usrfldFields, usrfldData, wherePredicates);
				// Runs inside the transaction, before the commit.
				DatabaseConnection.singleton.Database.ExecuteNonQuery(transaction, "EXEC [Common].[Refresh_LoadStaticColumnPropertiesCache_dbo]");
				transaction.Commit();
			}

			// Null asks RefreshFieldLibrary for a full cache reload after the commit.
			RefreshFieldLibrary(connection, null);
			// A check box starts with "0" and every other type starts empty.
			this._udfMan.AddUDF(udfTable + "." + fieldName, type == TypeCheckBox ? "0" : string.Empty, this._udfMan.UDFData.Count, true);
		}

		private void UpdateField(Connection connection, string caption)
		{
			// Example: "cusudf.fld003" gives table "cusudf" and field "fld003".
			string udfTable = this._tableDotField.Substring(0, this._tableDotField.IndexOf('.'));
			Dictionary<string, string> wherePredicates = new Dictionary<string, string>();
			wherePredicates.Add("tblnam", udfTable);
			wherePredicates.Add("fldnme", this._tableDotField.Substring(udfTable.Length + 1));

			string tab = GlobalConstants.CrtTab;
			using (Transaction transaction = connection.BeginTransaction())
			{
				MiddleMan.IsUpdatedRecord(transaction, "usrfld", "usrdsc" + tab + "usrprm" + tab + "usrreq" + tab,
					caption + tab + this.txtPrompt.Text.Trim() + tab + (this.chkRequired.Checked ? "1" : "0") + tab, wherePredicates);
				transaction.Commit();
			}
			// Only the edited table's cache is cleared.
			RefreshFieldLibrary(connection, udfTable);
		}

		/// <summary>
		/// Reads the field library again, so the new or changed field is used at once.
		/// </summary>
		private static void RefreshFieldLibrary(Connection connection, string udfTable)
		{
			// Null clears the whole cache and reloads the column properties. A table name clears
			// only that table's entries.
			if (udfTable == null)
			{
				MiddleMan.ClearFieldLibraryCache(true);
				MiddleMan.LoadStaticColumnProperties(connection);
			}
			else
			{
				MiddleMan.ClearFieldLibraryCache(udfTable, false);
			}
			// Field properties are reloaded in both cases.
			MiddleMan.LoadStaticFieldProperties(DatabaseConnection.singleton.Database);
		}
	}
}
