/*
 * Builds the column list for one lookup and returns the user's choice in newFields. The caller
 * makes a new form for each use and reads newFields after it closes. Load lists the current fields
 * first, checked and without repeats, then the table's remaining non-memo fields unchecked. The
 * user can tick fields and reorder them with Up and Down. OK joins the checked fields in their
 * shown order. All field names are trimmed and lower-cased, so the duplicate test and the
 * required-field test ignore case.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Picks the columns the lookup window shows for a table. The fields shown now come checked
	/// and first, in their order, then the table's other fields (memo fields cannot be shown in a
	/// lookup). The lookup's own field (the one it returns) always stays. OK gives the checked
	/// fields in newFields ("table.field,..."); Cancel leaves newFields empty.
	/// </summary>
	internal class LookupColumns : VbxForm
	{
		/// <summary>
		/// The chosen fields, empty when nothing was chosen.
		/// </summary>
		public string newFields = string.Empty;

		private readonly string _table;
		private readonly string _currentFields;
		private readonly string _requiredField;

		private CheckedListBox lstFields;
		private Button btnUp;
		private Button btnDown;
		private Button btnOK;
		private Button btnCancel;

		/// <summary>
		/// Table and required field are lowered here because every field read in Load is lowered
		/// too, and the two are compared with ==.
		/// </summary>
		public LookupColumns(string table, string currentFields, string requiredField)
		{
			this._table = (table ?? string.Empty).Trim().ToLower();
			this._currentFields = currentFields ?? string.Empty;
			this._requiredField = (requiredField ?? string.Empty).Trim().ToLower();
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lstFields = new CheckedListBox();
			this.btnUp = new Button();
			this.btnDown = new Button();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.lstFields.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lstFields.CheckOnClick = true;
			this.lstFields.IntegralHeight = false;
			this.lstFields.Location = new Point(8, 8);
			this.lstFields.Name = "lstFields";
			this.lstFields.Size = new Size(280, 300);
			this.lstFields.TabIndex = 0;
			this.lstFields.ItemCheck += new ItemCheckEventHandler(this.lstFields_ItemCheck);

			this.btnUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnUp.Location = new Point(296, 8);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new Size(75, 25);
			this.btnUp.TabIndex = 1;
			this.btnUp.Text = "Up";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new EventHandler(this.btnUp_Click);

			this.btnDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnDown.Location = new Point(296, 39);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new Size(75, 25);
			this.btnDown.TabIndex = 2;
			this.btnDown.Text = "Down";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new EventHandler(this.btnDown_Click);

			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(296, 252);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 25);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(296, 283);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(379, 316);
			this.Controls.Add(this.lstFields);
			this.Controls.Add(this.btnUp);
			this.Controls.Add(this.btnDown);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LookupColumns";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Lookup Columns";
			this.Load += new EventHandler(this.LookupColumns_Load);
			this.ResumeLayout(false);
		}

		private void LookupColumns_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			List<string> shown = new List<string>();
			string list = this._currentFields;
			// Takes comma-separated pieces off list until none are left; for example, "Job.Num,
			// job.num ,job.dsc" gives shown = ["job.num", "job.dsc"].
			while (list.Length > 0)
			{
				string field = MBString.Str_Nxt_Str(1, ref list, ",").Trim().ToLower();
				if (field.Length > 0 && !shown.Contains(field))
				{
					shown.Add(field);
				}
			}
			foreach (string field in shown)
			{
				this.lstFields.Items.Add(new FieldItem(field), true);
			}
			list = MiddleMan.GetFieldListByFieldOrder(this._table);
			while (list.Length > 0)
			{
				string field = MBString.Str_Nxt_Str(1, ref list, ",").Trim().ToLower();
				// Skips fields already listed, so each field appears once, and skips memo fields
				// ("M").
				if (field.Length == 0 || shown.Contains(field) || MiddleMan.Dbs_Get_Prp_New(field).FldTyp == "M")
				{
					continue;
				}
				this.lstFields.Items.Add(new FieldItem(field), false);
			}
		}

		private void lstFields_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// The lookup's own field cannot be taken out.
			if (e.NewValue == CheckState.Unchecked && ((FieldItem)this.lstFields.Items[e.Index]).Field == this._requiredField)
			{
				e.NewValue = CheckState.Checked;
			}
		}

		private void MoveSelected(int step)
		{
			int index = this.lstFields.SelectedIndex;
			int target = index + step;
			// Refuses moves past either end; for example, index 0 with step -1 gives target -1 and
			// nothing moves.
			if (index < 0 || target < 0 || target >= this.lstFields.Items.Count)
			{
				return;
			}
			object item = this.lstFields.Items[index];
			// Removing and inserting an item loses its check state, so the state is saved first
			// and put back on the item at its new place.
			bool isChecked = this.lstFields.GetItemChecked(index);
			this.lstFields.Items.RemoveAt(index);
			this.lstFields.Items.Insert(target, item);
			this.lstFields.SetItemChecked(target, isChecked);
			this.lstFields.SelectedIndex = target;
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			this.MoveSelected(-1);
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			this.MoveSelected(1);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			List<string> fields = new List<string>();
			// CheckedItems follows the list order, so the Up/Down order becomes the order in
			// newFields. With nothing checked, newFields is empty, just as after Cancel.
			foreach (FieldItem item in this.lstFields.CheckedItems)
			{
				fields.Add(item.Field);
			}
			this.newFields = string.Join(",", fields.ToArray());
			this.Close();
		}

		/// <summary>
		/// A field in the list, shown by its caption.
		/// </summary>
		private sealed class FieldItem
		{
			public FieldItem(string field)
			{
				this.Field = field;
				MiddleMan.FldPrp properties = MiddleMan.Dbs_Get_Prp_New(field);
				string caption = DBFunctions.GetUserDefOrLocalizedDataIfExists(properties.FldDsc, properties.UsrDsc, properties.CanDsc);
				// The caption is the user-defined or localized description when there is one,
				// otherwise the field name; ToString supplies it as the list's text.
				this.Caption = string.IsNullOrEmpty(caption) ? field : caption.Trim();
			}

			public string Field { get; private set; }

			public string Caption { get; private set; }

			public override string ToString()
			{
				return this.Caption;
			}
		}
	}
}
