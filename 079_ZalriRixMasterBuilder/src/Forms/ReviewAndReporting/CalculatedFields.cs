/*
 * Lets the user add, change and delete calculated fields on a working copy, _editList, which Load
 * takes from calcFields. The list view is rebuilt from that copy after every change. Each row
 * carries its CalcField in Tag, so SelectedCalc maps the selected row back to its entry, and
 * Update and Delete act on that entry. Add and Update both run IsValidEntry first. OK hands the
 * working copy back through calcFields, while Cancel only closes, leaving the caller's list as it
 * was.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	/// <summary>
	/// Edits the calculated fields of a report or form design (13-3 Report Writer, 13-5 Form
	/// Designer). calcFields holds the list going in and, after OK, the edited list; Cancel leaves
	/// it as it was. A new calculation gets the next free "rptclc^clcNNN" code, and a calculation
	/// that the design uses (GlobalConstants.UsedCalcFieldList) cannot be deleted.
	/// </summary>
	internal class CalculatedFields : VbxForm
	{
		private static CalculatedFields m_vb6FormDefInstance;

		private ListView lstCalcs;
		private Label lblName;
		private TextBox txtName;
		private Label lblDescription;
		private TextBox txtDescription;
		private Label lblExpression;
		private TextBox txtExpression;
		private Button cmd_Add;
		private Button cmd_Update;
		private Button cmd_Delete;
		private Button cmd_OK;
		private Button cmd_Cancel;

		private List<CalcField> _editList = new List<CalcField>();
		private readonly CanvasManager _canvasManager = new CanvasManager();

		public List<CalcField> calcFields { get; set; } = new List<CalcField>();

		// The report's primary table, which the expressions are written against.
		public string PrimaryTable { get; set; } = string.Empty;

		public static CalculatedFields DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new CalculatedFields();
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		/// <summary>
		/// Lets a caller check for a live instance without the DefInstance getter creating one.
		/// </summary>
		public static bool HasInstance()
		{
			return m_vb6FormDefInstance != null && !m_vb6FormDefInstance.IsDisposed;
		}

		public CalculatedFields()
		{
			InitializeComponent();
		}

		private void CalculatedFields_Load(object sender, EventArgs e)
		{
			// Edits go to a new list rather than the caller's, so nothing reaches calcFields
			// before OK. A null calcFields starts an empty list. The entries are shared with the
			// caller's list, but Update replaces an entry instead of changing it.
			_editList = calcFields == null ? new List<CalcField>() : new List<CalcField>(calcFields);
			if (PrimaryTable.Length > 0)
			{
				this.Text = "Calculated Fields - " + PrimaryTable;
			}
			FillList();
		}

		private void FillList()
		{
			// Clearing first keeps each rebuild from showing entries twice; it also drops the
			// selection.
			lstCalcs.Items.Clear();
			foreach (CalcField calc in _editList)
			{
				ListViewItem item = new ListViewItem(calc.Name);
				item.SubItems.Add(calc.Description);
				item.SubItems.Add(calc.Expression);
				item.Tag = calc;
				lstCalcs.Items.Add(item);
			}
		}

		private CalcField SelectedCalc
		{
			get { return lstCalcs.SelectedItems.Count > 0 ? (CalcField)lstCalcs.SelectedItems[0].Tag : null; }
		}

		private void lstCalcs_SelectedIndexChanged(object sender, EventArgs e)
		{
			CalcField calc = SelectedCalc;
			// With nothing selected the boxes keep their text, so deselecting a row doesn't wipe
			// what was typed.
			if (calc != null)
			{
				txtName.Text = calc.Name;
				txtDescription.Text = calc.Description;
				txtExpression.Text = calc.Expression;
			}
		}

		// A calculation needs a name that no other calculation of the list has, and an expression.
		private bool IsValidEntry(CalcField replacing)
		{
			if (txtName.Text.Trim().Length == 0 || txtExpression.Text.Trim().Length == 0)
			{
				MBMessageBox.mbMsgBox("Unable to save. Enter a name and an expression for the calculation.");
				return false;
			}
			foreach (CalcField calc in _editList)
			{
				// Names are compared trimmed and case-insensitively, skipping the entry being
				// updated so it can keep its own name. With "Total" in the list, adding "total" is
				// refused, but updating "Total" itself is accepted.
				if (calc != replacing && string.Equals(calc.Name, txtName.Text.Trim(), StringComparison.OrdinalIgnoreCase))
				{
					MBMessageBox.mbMsgBox("Unable to save. A calculation named " + calc.Name + " already exists.");
					return false;
				}
			}
			return true;
		}

		private void cmd_Add_Click(object sender, EventArgs e)
		{
			if (!IsValidEntry(null)) return;
			// The whole working list is passed, so the new code can avoid codes already in it,
			// including ones added in this session.
			string code = _canvasManager.GenerateUniqueRunTimeCalcCodeName(_editList);
			_editList.Add(new CalcField(code, txtName.Text, txtDescription.Text, txtExpression.Text));
			FillList();
		}

		private void cmd_Update_Click(object sender, EventArgs e)
		{
			CalcField calc = SelectedCalc;
			// With no row selected, Update does nothing.
			if (calc == null || !IsValidEntry(calc)) return;
			// The code stays, so every field of the design that shows this calculation keeps it.
			_editList[_editList.IndexOf(calc)] = new CalcField(calc.Code, txtName.Text, txtDescription.Text, txtExpression.Text);
			FillList();
		}

		private void cmd_Delete_Click(object sender, EventArgs e)
		{
			CalcField calc = SelectedCalc;
			if (calc == null) return;
			// UsedCalcFieldList is searched as text for the code, ignoring case.
			if (GlobalConstants.UsedCalcFieldList.IndexOf(calc.Code, StringComparison.OrdinalIgnoreCase) >= 0)
			{
				MBMessageBox.mbMsgBox("Unable to delete. The calculation " + calc.Name + " is used in this design.");
				return;
			}
			_editList.Remove(calc);
			// The boxes are cleared because the deleted entry can no longer be selected.
			txtName.Text = txtDescription.Text = txtExpression.Text = string.Empty;
			FillList();
		}

		private void cmd_OK_Click(object sender, EventArgs e)
		{
			// The caller's property now refers to the working copy itself.
			calcFields = _editList;
			Close();
		}

		private void cmd_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Cancel has DialogResult Cancel and is the form's CancelButton, so Escape closes without
		/// saving. No AcceptButton is set, so Enter never triggers OK.
		/// </summary>
		private void InitializeComponent()
		{
			lstCalcs = new ListView();
			lblName = new Label();
			txtName = new TextBox();
			lblDescription = new Label();
			txtDescription = new TextBox();
			lblExpression = new Label();
			txtExpression = new TextBox();
			cmd_Add = new Button();
			cmd_Update = new Button();
			cmd_Delete = new Button();
			cmd_OK = new Button();
			cmd_Cancel = new Button();
			this.SuspendLayout();
			lstCalcs.Columns.Add("Name", 140);
			lstCalcs.Columns.Add("Description", 160);
			lstCalcs.Columns.Add("Expression", 240);
			lstCalcs.FullRowSelect = true;
			lstCalcs.HideSelection = false;
			lstCalcs.Location = new Point(12, 12);
			lstCalcs.MultiSelect = false;
			lstCalcs.Name = "lstCalcs";
			lstCalcs.Size = new Size(560, 180);
			lstCalcs.TabIndex = 0;
			lstCalcs.View = View.Details;
			lstCalcs.SelectedIndexChanged += new EventHandler(lstCalcs_SelectedIndexChanged);
			lblName.AutoSize = true;
			lblName.Location = new Point(12, 205);
			lblName.Text = "Name";
			txtName.Location = new Point(100, 202);
			txtName.Name = "txtName";
			txtName.Size = new Size(200, 20);
			txtName.TabIndex = 1;
			lblDescription.AutoSize = true;
			lblDescription.Location = new Point(12, 231);
			lblDescription.Text = "Description";
			txtDescription.Location = new Point(100, 228);
			txtDescription.Name = "txtDescription";
			txtDescription.Size = new Size(472, 20);
			txtDescription.TabIndex = 2;
			lblExpression.AutoSize = true;
			lblExpression.Location = new Point(12, 257);
			lblExpression.Text = "Expression";
			txtExpression.Location = new Point(100, 254);
			txtExpression.Multiline = true;
			txtExpression.Name = "txtExpression";
			txtExpression.ScrollBars = ScrollBars.Vertical;
			txtExpression.Size = new Size(472, 60);
			txtExpression.TabIndex = 3;
			cmd_Add.Location = new Point(100, 324);
			cmd_Add.Size = new Size(75, 25);
			cmd_Add.TabIndex = 4;
			cmd_Add.Text = "&Add";
			cmd_Add.Click += new EventHandler(cmd_Add_Click);
			cmd_Update.Location = new Point(181, 324);
			cmd_Update.Size = new Size(75, 25);
			cmd_Update.TabIndex = 5;
			cmd_Update.Text = "&Update";
			cmd_Update.Click += new EventHandler(cmd_Update_Click);
			cmd_Delete.Location = new Point(262, 324);
			cmd_Delete.Size = new Size(75, 25);
			cmd_Delete.TabIndex = 6;
			cmd_Delete.Text = "&Delete";
			cmd_Delete.Click += new EventHandler(cmd_Delete_Click);
			cmd_OK.Location = new Point(416, 324);
			cmd_OK.Size = new Size(75, 25);
			cmd_OK.TabIndex = 7;
			cmd_OK.Text = "OK";
			cmd_OK.Click += new EventHandler(cmd_OK_Click);
			cmd_Cancel.DialogResult = DialogResult.Cancel;
			cmd_Cancel.Location = new Point(497, 324);
			cmd_Cancel.Size = new Size(75, 25);
			cmd_Cancel.TabIndex = 8;
			cmd_Cancel.Text = "Cancel";
			cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
			this.CancelButton = cmd_Cancel;
			this.ClientSize = new Size(584, 361);
			this.Controls.AddRange(new Control[] { lstCalcs, lblName, txtName, lblDescription, txtDescription, lblExpression, txtExpression, cmd_Add, cmd_Update, cmd_Delete, cmd_OK, cmd_Cancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CalculatedFields";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Calculated Fields";
			this.Load += new EventHandler(CalculatedFields_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
