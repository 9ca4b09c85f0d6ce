/*
 * Builds its input rows at Load from the table's field list and the field library. On Save it
 * checks the required entries, adds the record through MiddleMan.AddNewParentRecord in one
 * transaction, and returns its number in GlobalConstants.DlgTxt. _fields and _boxes are filled
 * together in Load, so the same index names a field and its text box in btnSave_Click.
 * ParentFields and IntialFieldNameValue are read in Load, so they must be filled before the form
 * is shown; their keys match without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Adds a record to QuickAddTableName without opening the table's own window: it asks for the
	/// table's key, description and required fields (from the field library), takes the
	/// ParentFields values as they are, and starts the fields named in IntialFieldNameValue with
	/// their values. After a save GlobalConstants.DlgTxt holds the new record's number (its last key
	/// field that is not a parent field, else the number the database gave it); it is empty when
	/// nothing was added.
	/// </summary>
	internal class QuickAdd : VbxForm
	{
		private static QuickAdd m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static QuickAdd DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new QuickAdd();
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
		/// The table the record goes into.
		/// </summary>
		public string QuickAddTableName { get; set; } = string.Empty;

		/// <summary>
		/// "table.field" to value: fields the new record takes from its parent; not asked for.
		/// </summary>
		public Dictionary<string, string> ParentFields { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// "table.field" to value: fields that start with a value the user may change.
		/// </summary>
		public Dictionary<string, string> IntialFieldNameValue { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Parallel to _boxes: index i of each list is one field.
		/// </summary>
		private readonly List<string> _fields = new List<string>();
		private readonly List<VbxTextBox> _boxes = new List<VbxTextBox>();
		/// <summary>
		/// Stays empty when no natural-key field is shown; Save then falls back to the number the
		/// database returns.
		/// </summary>
		private string _numberField = string.Empty;

		private Panel pnlFields;
		private Button btnSave;
		private Button btnCancel;

		public QuickAdd()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.pnlFields = new Panel();
			this.btnSave = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.pnlFields.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pnlFields.AutoScroll = true;
			this.pnlFields.Location = new Point(8, 8);
			this.pnlFields.Name = "pnlFields";
			this.pnlFields.Size = new Size(384, 240);

			this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnSave.Location = new Point(236, 256);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new Size(75, 25);
			this.btnSave.TabIndex = 100;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new EventHandler(this.btnSave_Click);

			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(317, 256);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 101;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;

			this.AcceptButton = this.btnSave;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(400, 289);
			this.Controls.Add(this.pnlFields);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "QuickAdd";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Quick Add";
			this.Load += new EventHandler(this.QuickAdd_Load);
			this.ResumeLayout(false);
		}

		private void QuickAdd_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			// Cleared first, so a cancel leaves it empty.
			GlobalConstants.DlgTxt = string.Empty;
			string table = this.QuickAddTableName.Trim().ToLower();

			string list = MiddleMan.GetFieldListByFieldOrder(table);
			int top = 4;
			// The loop ends only when list is empty, so it relies on Str_Nxt_Str taking the next
			// comma-separated name off list on each pass, including passes that end in continue.
			while (list.Length > 0)
			{
				string field = MBString.Str_Nxt_Str(1, ref list, ",").Trim();
				// Parent fields get no row; their values are written as given in Save.
				if (field.Length == 0 || this.ParentFields.ContainsKey(field))
				{
					continue;
				}
				MiddleMan.FldPrp properties = MiddleMan.Dbs_Get_Prp_New(field);
				// A field gets a row only if it is a natural key, a record description, required
				// by the field library or the user, or given a starting value.
				if (properties.NatKey == 0 && properties.RecDsc == 0 && properties.FldReq != 1 && properties.UsrReq != 1 && !this.IntialFieldNameValue.ContainsKey(field))
				{
					continue;
				}
				// When several key fields are shown, the last one wins.
				if (properties.NatKey != 0)
				{
					this._numberField = field;
				}
				if (this.Text == "Quick Add" && properties.TblDsc != null && properties.TblDsc.Trim().Length > 0)
				{
					this.Text = "Quick Add - " + properties.TblDsc.Trim();
				}

				Label label = new Label();
				label.Location = new Point(4, top + 3);
				label.Size = new Size(150, 17);
				label.Text = DBFunctions.GetUserDefOrLocalizedDataIfExists(properties.FldDsc, properties.UsrDsc, properties.CanDsc);
				VbxTextBox box = new VbxTextBox();
				box.Location = new Point(160, top);
				// A field length of 0 or less sets no limit from the library, so the box takes the
				// TextBox maximum of 32767.
				box.MaxLength = properties.FldLen > 0 ? properties.FldLen : 32767;
				box.Size = new Size(200, 20);
				box.TabIndex = this._boxes.Count;
				string value;
				if (this.IntialFieldNameValue.TryGetValue(field, out value))
				{
					box.Text = value;
				}
				// Each field adds its label and then its box, so the label for row i is
				// pnlFields.Controls[i * 2]; Save reads it for its message.
				this.pnlFields.Controls.Add(label);
				this.pnlFields.Controls.Add(box);
				this._fields.Add(field);
				this._boxes.Add(box);
				top += 24;
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			List<RecordDataInfo> data = new List<RecordDataInfo>();
			foreach (KeyValuePair<string, string> parent in this.ParentFields)
			{
				// Parent values go first, stripped of their table prefix, so "tbl.fld" is written
				// as fld.
				data.Add(new RecordDataInfo(FieldOnly(parent.Key), parent.Value));
			}
			string number = string.Empty;
			for (int index = 0; index < this._fields.Count; index++)
			{
				MiddleMan.FldPrp properties = MiddleMan.Dbs_Get_Prp_New(this._fields[index]);
				string value = this._boxes[index].Text.Trim();
				// Key fields count as required too, so the number field is never empty when Save
				// reaches the database.
				if (value.Length == 0 && (properties.FldReq == 1 || properties.UsrReq == 1 || properties.NatKey != 0))
				{
					MBMessageBox.mbMsgBox("Enter the " + this.pnlFields.Controls[index * 2].Text.Trim() + ".");
					this._boxes[index].Focus();
					return;
				}
				data.Add(new RecordDataInfo(FieldOnly(this._fields[index]), value));
				if (this._fields[index] == this._numberField)
				{
					number = value;
				}
			}

			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Transaction transaction = connection.BeginTransaction())
				{
					string guid;
					decimal recordNumber = MiddleMan.AddNewParentRecord(transaction, this.QuickAddTableName.Trim().ToLower(), data, out guid);
					transaction.Commit();
					// The number stays empty here only when no natural-key field was shown.
					if (number.Length == 0)
					{
						number = recordNumber.ToString();
					}
				}
			}
			catch (NorveTor.SQL.Exceptions.SQLException ex)
			{
				// On a database error the message is shown and the form stays open with DlgTxt
				// still empty.
				Sage.Diagnostics.Log.Exception(ex);
				MBMessageBox.mbMsgBox(ex.Message);
				return;
			}
			GlobalConstants.DlgTxt = number;
			this.Close();
		}

		private static string FieldOnly(string tableDotField)
		{
			int dot = tableDotField.IndexOf('.');
			// With no dot, the name is returned whole.
			return dot < 0 ? tableDotField : tableDotField.Substring(dot + 1);
		}
	}
}
